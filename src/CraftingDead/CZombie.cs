/*
 * An NPC that chases and hits the player, moving faster and seeing farther at night.
 * UpdateBehavior faces the player when attackAtPlayer is set and the player is alive and visible,
 * and it starts an attack through Damage when the cooldown allows and the player is in reach.
 * Otherwise the zombie wanders with random decisions. Damage only records the target and starts
 * the attack state; Update applies the hit later, once the attack animation passes damageDelay and
 * the player is still in reach. Being damaged re-enables attackAtPlayer.
 */
namespace CraftingDead {
using UnityEngine;

public class CZombie : CNpcBase {
	/// <summary>
	/// Serves as both the approach stop distance and, plus 0.25, the reach of the hit rays (1.75).
	/// </summary>
	private const float minMovement = 1.5f;

	[Tooltip("minimalny DMG jedneho uderu")] 
	[SerializeField] protected int damageMin;
    
	[Tooltip("maximalny DMG jedneho uderu")] 
	[SerializeField] protected int damageMax;

	[Tooltip("Pocet sekund medzi udermi")] 
	[SerializeField] protected float damageSpeed;

    [SerializeField] [Tooltip("Kolko pockat po spusteni animacie poskodenia")]
    private float damageDelay;

    [SerializeField] [Tooltip("Ako daleko bude vidiet (cez den)")]
    protected int visibilityRange;

    private CDayController dayController;

    private float lastDamageTime;

	private CPlayerManager playerManager;
	private Transform playerTransform;

    private IDamageable attackingDamageableObject;

    public bool attackAtPlayer = true;
	
	protected DamageInfo currentDamageInfo {
        get {
            // The integer Random.Range excludes its upper bound, so damageMin 5 and damageMax 10
            // deal 5 to 9.
            return new DamageInfo {
		        damageEnemy = UnityEngine.Random.Range(damageMin, damageMax),
                source = transform,
                force = 0.15f
            };
        }
	}

	public override float speed {
		get {
			return dayController.isDay ? baseSpeed : 2.0f*baseSpeed;
		}
	}

	protected Vector3 playerDirection {
		get { return playerTransform.position - transform.position; }
	}

	public float visibilityDistance {
		// Example: visibilityRange 10 sees 10 units by day and 30 by night.
		get { return dayController.isDay ? visibilityRange : 3.0f*visibilityRange; }
	}

    protected bool isPlayerInDamageRange {
        get {
            // Two forward rays from the offset position, and from 1 unit above it, count only
            // colliders on the IgnoreRaycast layer.
            var origin = transform.position + positionOffset;
	        var rayLength = minMovement + 0.25f;
            var layerMask = (1 << Layer.IgnoreRaycast);
            return Physics.Raycast(origin, transform.forward, rayLength, layerMask)
                   || Physics.Raycast(origin + Vector3.up, transform.forward, rayLength, layerMask);
	    }
    }

	public bool canDamage {
	    get { return Time.time - lastDamageTime >= damageSpeed; }
	}

    /// <summary>
    /// Fraction of the current loop of the attack state on layer 0, in [0, 1), or -1 when another
    /// state plays.
    /// </summary>
    private float attackAnimationTime {
        get {
            var state = animator.GetCurrentAnimatorStateInfo(0);
            return  state.shortNameHash == Animations.Attack
                        ? state.normalizedTime%1f
                        : -1f;
        }
    }

    #region METHODS

    private void Awake() {
		base.Awake();

		dayController = gameController.dayController;
		playerManager = gameController.playerManager;
		playerTransform = playerManager.GetComponent<Transform>();
	}

    private void Update() {
        base.Update();

        // damageDelay is compared with normalized animation time, so 0.4 lands the hit 40 percent
        // into the swing.
        if (alive && !gameController.paused && attackingDamageableObject != null
            && attackAnimationTime >= damageDelay) {
            if (isPlayerInDamageRange)
                attackingDamageableObject.GetDamage(currentDamageInfo);

            // The target is cleared whether or not the hit landed, so each Damage call deals at
            // most one hit.
            attackingDamageableObject = null;
        }
    }

    /// <summary>
    /// Passing false skips the cooldown test for callers that have already checked it.
    /// </summary>
    public void Damage(IDamageable pDamageableObject, bool pCanDamageCheck = true) {
        if (pCanDamageCheck && !canDamage) return;
        SetMovingState(EMovingState.Attacking);
        attackingDamageableObject = pDamageableObject;
        lastDamageTime = Time.time;
    }

    public override void GetDamage(DamageInfo pDamageInfo) {
        base.GetDamage(pDamageInfo);
        // Retaliation: any hit turns aggression back on, even during IgnorePlayer.
        attackAtPlayer = true;
    }

    #endregion

    protected override void UpdateBehavior() {
	    if (attackAtPlayer && playerManager.alive && playerDirection.magnitude < visibilityDistance) {
	        LookAtPlayer();
	        if (canDamage) {
	            if (isPlayerInDamageRange)
	                Damage(gameController.playerManager, false);
	            else
	                attackingDamageableObject = null;
	        } else if (attackAnimationTime < 0f) {
	            // During the cooldown the target is kept while the swing plays, so its hit lands.
	            attackingDamageableObject = null;
	        }
	    } else if (movingState == EMovingState.Attacking) {
            // When it stops chasing mid-attack, the zombie walks off in a random direction if the
            // target is gone or dead.
            if (attackingDamageableObject == null || attackingDamageableObject.damageHandler.dead) {
                SetRandomLookingDirection();
                SetMovingState(EMovingState.Moving);
            }
	        attackingDamageableObject = null;
        } else if (dayController.isNight) {
	        MakeRandomDecisionAtNight();
	    } else {
	        MakeRandomDecision();
	    }
	}

	protected override void FixedUpdateBehavior() {
        // zombie stoji a pocka, kym hrac sam neprejde do jeho dosahu
        if (attackingDamageableObject != null) return;

        var pd = playerDirection;
        if (attackAtPlayer && playerManager.alive && pd.magnitude < visibilityDistance) {
            // The stop zone is a square per axis. Example: an offset of (1.0, 0, 1.4) stays put,
            // while (1.6, 0, 0) moves forward.
            if (pd.x > minMovement || pd.x < -minMovement || 
                pd.z > minMovement || pd.z < -minMovement) MoveForward(true);
        } else {
            MoveForward(false);
        }
    }

    protected void MakeRandomDecisionAtNight() {
        // Chances per call: a standing zombie starts walking randomly 0.5% and toward the player
        // 0.5%. A walking zombie stops 0.2%, turns randomly 0.2% and faces the player 0.4%.
        var randomValue = Random.value;
        switch (movingState) {
            case EMovingState.Standing:
                if (randomValue < 0.005) {
                    SetRandomLookingDirection();
                    SetMovingState(EMovingState.Moving);
                } else if (randomValue < 0.01) {
                    LookAtPlayer();
                    SetMovingState(EMovingState.Moving);
                }
                break;
            case EMovingState.Moving:
                if(randomValue < 0.002) {
                    SetMovingState(EMovingState.Standing);
                } else if (randomValue < 0.004) {
                    SetRandomLookingDirection();
                }
                else if (randomValue < 0.008) {
                    LookAtPlayer();
                }
                break;
        }
    }

    protected void LookAtPlayer (bool pOppositeDirection = false) {
		var position = pOppositeDirection ? -playerTransform.position : playerTransform.position;
        // Using the zombie's own height turns it only around the vertical axis.
        position.y = transform.position.y;
		transform.LookAt(position);
	}

}

}
