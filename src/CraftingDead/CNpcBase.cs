/*
 * Shared base for non-player characters, tying a damage handler, a moving state with animations,
 * knockback and a death sequence together. Update skips paused, knocked-back or dead NPCs;
 * otherwise it casts two forward rays and calls the subclass's UpdateBehavior. FixedUpdate adds
 * velocity to the rigidbody, then either decays knockback or calls FixedUpdateBehavior. GetDamage
 * sets a knockback velocity and externalForce, which block behaviour until the motion fades. Spawn
 * must be called before the first Update, because it is where damageHandler is set.
 */
using System;
using System.Collections;
using UnityEngine;
using SolvoTix;
using Random = UnityEngine.Random;
namespace CraftingDead
{
	public abstract class CNpcBase : CMonoBehaviour, IDamageable
	{
		public enum EMovingState
		{
			None,
			Standing,
			Moving,
			Attacking,
			Dead
		}
		[SerializeField]
		[Tooltip("Maximalny zivot")]
		protected int maxHealth;
		[Tooltip("Brnenie")]
		[SerializeField]
		protected int armor;
		[Tooltip("Zakladna rychlost")]
		[SerializeField]
		protected float baseSpeed;
		[Tooltip("")]
		[SerializeField]
		protected float jumpSpeed;
		[Tooltip("Typ npc")]
		[SerializeField]
		protected ENpcType npcType;
		[SerializeField]
		protected SkinnedMeshRenderer meshRenderer;
		[SerializeField]
		protected Rigidbody rigidbody;
		[SerializeField]
		protected Animator animator;
		[SerializeField]
		protected Collider collider;
		protected CInGameController gameController;
		protected GameObject groundGO;
		protected Vector3 velocity;
		protected bool externalForce;
		/// <summary>
		/// Raises both raycast origins 0.2 above the pivot.
		/// </summary>
		protected readonly Vector3 positionOffset = new Vector3(0f, 0.2f, 0f);
		/// <summary>
		/// Multiplier applied to knockback velocity each fixed step. A magnitude of 1.0 drops to
		/// 0.85, then 0.72, and so on until 0.01 or less ends the knockback.
		/// </summary>
		protected readonly float inertiaFactor = 0.85f;
		protected Vector3 jumpVec;
		private RaycastHit middleObjectHit;
		private RaycastHit downObjectHit;
		public EMovingState movingState
		{
			get;
			private set;
		}
		public ENpcType type
		{
			get
			{
				return npcType;
			}
		}

		public CDamageHandler damageHandler
		{
			get;
			private set;
		}
		protected bool alive
		{
			get
			{
				return this.damageHandler.alive;
			}
		}
		public virtual float speed
		{
			get
			{
				return this.baseSpeed;
			}
		}
		public bool isStuck
		{
			get;
			protected set;
		}
		protected void Awake()
		{
			gameController = MonoSingleton<CInGameController>.GetInstance();
			// jumpSpeed is read only here, so changing it later does not affect jumpVec.
			jumpVec = Vector3.up * jumpSpeed;
		}

		public void Spawn(EMovingState pMovingState, CDamageHandler pDamageHandler = null)
		{
			// Without a supplied handler, a new one is built from the serialized maxHealth and
			// armor.
			damageHandler = pDamageHandler ?? new CDamageHandler(maxHealth, armor, EDamageType.DamageEnemy, false);
			velocity = Vector3.zero;
			SetMovingState(pMovingState);
		}
		protected void Update()
		{
			if (gameController.paused || externalForce || damageHandler.dead)
			{
				return;
			}
			ComputeRaycasts();
			UpdateBehavior();
		}
		private void FixedUpdate()
		{
			if (gameController.paused)
			{
				return;
			}
			// Velocity is a per-step displacement added straight to the position, and it is
			// applied during knockback too.
			rigidbody.position += velocity;

			if (externalForce)
			{
				if (velocity.magnitude > 0.01f)
				{
					velocity *= inertiaFactor;
				}
				else
				{
					velocity = Vector3.zero;
					externalForce = false;
					// A live NPC returns to standing once knockback fades; a dead one keeps the
					// Dead state.
					if (alive)
					{
						SetMovingState(EMovingState.Standing);
					}
				}
			}
			else if (alive)
			{
				FixedUpdateBehavior();
			}
		}

		protected abstract void UpdateBehavior();
		protected abstract void FixedUpdateBehavior();

		protected void Animate(int pAnimation, float pAnimSpeed = 1f)
		{
			if (animator == null)
			{
				return;
			}
			// Clearing all three triggers keeps an earlier pending trigger from firing after the
			// new one.
			animator.ResetTrigger(Animations.Idle);
			animator.ResetTrigger(Animations.Walk);
			animator.ResetTrigger(Animations.Attack);
			animator.SetTrigger(pAnimation);
			animator.speed = pAnimSpeed;
		}
		public virtual void GetDamage(DamageInfo pDamageInfo)
		{
			if (damageHandler.dead)
			{
				return;
			}
			damageHandler.Damage(pDamageInfo);
			if (pDamageInfo.source != null)
			{
				Vector3 vector = (transform.position - pDamageInfo.source.position).normalized;
				vector.x *= pDamageInfo.force;
				// Knockback points horizontally away from the source, scaled by force, with a
				// fixed 0.2 upward part per step.
				vector.y = 0.2f;
				vector.z *= pDamageInfo.force;
				velocity = vector;
				externalForce = true;
				SetMovingState(EMovingState.Standing);
			}
			// Checked after the knockback, so a killing hit both pushes the NPC and starts its
			// death.
			if (damageHandler.dead)
			{
				OnNpcDied();
			}
		}

		protected virtual void OnNpcDied()
		{
			SetMovingState(EMovingState.Dead);
			rigidbody.constraints = RigidbodyConstraints.None;
			Vector3 localEulerAngles = this.transform.localEulerAngles;
			// Tips the body to 300 degrees on x over 0.2 seconds. When that finishes, the
			// coroutine waits 1 second and then fades the NPC out.
			localEulerAngles.x = 300f;
			LTDescr lt = LeanTween.rotateLocal(gameObject, localEulerAngles, 0.2f);
			lt.setOnComplete(() => StartCoroutine(DeathCoroutine()));
		}
		private IEnumerator DeathCoroutine()
		{
			yield return new WaitForSeconds(1f);

			collider.enabled = false;
			Material mat = this.meshRenderer.material;
			Color color = mat.color;
			// Alpha drops by 2 per second, so a full fade takes about half a second. The loop
			// stops before writing a negative alpha.
			while (color.a > 0)
			{
				color.a -= Time.deltaTime * 2;
				if (color.a < 0)
				{
					break;
				}
				mat.color = color;
				yield return null;
			}
			// Accessing material gives a per-renderer instance, so it is destroyed along with the
			// object.
			Destroy(mat);
			Destroy(this.gameObject);
		}
		private void OnDestroy()
		{
			if (gameController != null && gameController.npcManager != null)
			{
				gameController.npcManager.OnNpcDied(this);
			}
		}
		private void ComputeRaycasts()
		{
			var position = transform.position + positionOffset;
			Vector3 forward = transform.forward;
			// Casts two one-unit rays along the facing direction, one a unit higher than the
			// other. MoveForward reads both hits.
			Physics.Raycast(position + Vector3.up, forward, out middleObjectHit, 1f);
			Physics.Raycast(position, forward, out downObjectHit, 1f);
		}

		public void MakeRandomDecision()
		{
			float value = Random.value;
			switch (movingState)
			{
				case EMovingState.Standing:
					// While standing, a value under 0.001 turns the NPC and a value under 0.002
					// turns it and starts walking, so the lowest values turn it twice. While
					// moving, a value under 0.001 stops it and 0.001 to 0.002 turns it.
					if (value < 0.001)
					{
						SetRandomLookingDirection();
					}
					if (value < 0.002)
					{
						SetRandomLookingDirection();
						SetMovingState(EMovingState.Moving);
					}
					break;
				case EMovingState.Moving:
					if (value < 0.001)
					{
						SetMovingState(EMovingState.Standing);
					}
					else if (value < 0.002)
					{
						SetRandomLookingDirection();
					}
					break;
			}
		}

		protected virtual void SetMovingState(EMovingState pState)
		{
			// Calls with the current state do nothing, so animations are not restarted every
			// frame.
			if (movingState == pState)
			{
				return;
			}
			movingState = pState;
			switch (pState)
			{
				case EMovingState.Standing:
					Animate(Animations.Idle);
					break;
				case EMovingState.Moving:
					Animate(Animations.Walk);
					break;
				case EMovingState.Attacking:
					Animate(Animations.Attack);
					break;
				case EMovingState.Dead:
					// Dead only disables the animator and plays no trigger.
					animator.enabled = false;
					break;
			}
		}

		public void MoveForward(bool pCanDamageObstacle)
		{
			var forward = transform.forward;
			Vector3 moveVec = forward * speed;
			var position = transform.position + positionOffset;
			// A hit on the upper ray blocks movement. A collider named Ground makes the NPC turn.
			// Otherwise, if it may damage obstacles and nothing lies within 1.2 units two units
			// up, it attacks the obstacle unless that is a zombie. In every other case it becomes
			// stuck.
			if (middleObjectHit.collider != null)
			{
				if (middleObjectHit.collider.gameObject.name == "Ground")
				{
					SetRandomLookingDirection();
					return;
				}
				if (pCanDamageObstacle
					&& !Physics.Raycast(position + 2f * Vector3.up, forward, 1.2f))
				{
					IDamageable dmgHandler = GetDamageHandler(middleObjectHit);
					if (dmgHandler is CZombie)
					{
						SetStuckState();
					}
					else
					{
						((CZombie)this).Damage(dmgHandler, true);
						velocity.x = 0f;
						velocity.z = 0f;
						this.isStuck = true;
					}
				}
				else
				{
					SetStuckState();
				}
				return;
			}
			// A solid hit at foot height adds jumpVec, which lifts the NPC over the obstacle.
			if (this.downObjectHit.collider != null && !this.downObjectHit.collider.isTrigger)
			{
				moveVec += jumpVec;
			}
			SetMovingState(EMovingState.Moving);
			this.velocity = moveVec;
			this.isStuck = false;
		}

		protected void SetStuckState()
		{
			SetMovingState(EMovingState.Standing);
			velocity.x = 0f;
			velocity.z = 0f;
			isStuck = true;
		}

		protected void FindAnotherWay()
		{
		}

		private IDamageable GetDamageHandler(RaycastHit pHit)
		{
			CNpcBase npc = pHit.transform.gameObject.GetComponent<CNpcBase>();
			if (npc != null)
			{
				return npc;
			}
			// Moves the hit point 1/20 unit back along the normal into the hit object, then rounds
			// to the block cell that contains it.
			int x = Mathf.RoundToInt(pHit.point.x - pHit.normal.x / 20f);
			int y = Mathf.RoundToInt(pHit.point.y - pHit.normal.y / 20f);
			int z = Mathf.RoundToInt(pHit.point.z - pHit.normal.z / 20f);
			CBlock block = MonoSingleton<CInGameController>.Instance.world.GetBlock(x, y, z);
			if (block != null)
			{
				return block;
			}
			CPlayerManager player = pHit.transform.gameObject.GetComponent<CPlayerManager>();
			if (player != null)
			{
				return player;
			}
			return null;
		}
		public void SetRandomLookingDirection()
		{
			Vector2 vector = Random.insideUnitCircle;
			Vector3 position = this.transform.position;
			position.x += vector.x;
			position.z += vector.y;
			this.transform.LookAt(position);
		}

		public void Pause(bool pValue)
		{
			// Only stops the animation; Update and FixedUpdate check gameController.paused on
			// their own.
			if (animator != null)
			{
				animator.speed = pValue ? 0f : 1f;
			}
		}
	}
}
