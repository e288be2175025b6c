/*
 * Each frame casts a ray from the last touch position and either damages what it hits or places
 * the held block next to it. With an empty hand, a weapon, or a hold, WeaponHandle damages an NPC
 * in range or the block under the hit. It also shows health, plays block particles and adds broken
 * blocks to the player's pieces. Otherwise BuildHandle places the held block against the hit face.
 * Taps and holds come from the touch controller, filtered out when the mouse position is over UI,
 * and lastUsageTime limits use to one per handSpeed seconds.
 */
namespace CraftingDead {

using SolvoTix;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using System;

public class CHandPicker : CMonoBehaviour {
    [SerializeField] [Tooltip("Pocet sekund medzi stavanim/poskodenim")]
    protected float handSpeed;

    [SerializeField] [Tooltip("")]
    protected COutlineCube outlineBox;
	
    [SerializeField] [Tooltip("")]
    private CInHandChunk handChunk;
	
    [SerializeField] [Tooltip("")]
    private CHealthSlider healthSlider;

    [SerializeField] [Tooltip("Particle system pro boreni bloku")]
    private GameObject blockParticleSystem;

    [SerializeField] [Tooltip("Material pro particle bloky")]
    private Material blockParticleMaterial;

    [SerializeField] [Tooltip("")]
    protected String[] allowedBlocksToBuild;
    
	private CWorld world;
	private CPlayerManager playerManager;
	private CInGameManager menuManager;
	
	private CInGameController gameController;
    private CFPSTouchController fpsTouchController;
    
    
	private CBlockDataBase handBlock;
	private ParticleSystem blockParticleEmitter;
	
	private float lastUsageTime;
	private EDirection frontSide = EDirection.Front;
	
	/// <summary>
	/// Built on every read: weapons use their per-type damage and anything else, including an empty
	/// hand, uses the player's hand damage; the source is set to this transform.
	/// </summary>
	protected DamageInfo currentDamageInfo {
		get {
			var damageInfo = (handBlock != null && handBlock.category == EBlockCategory.Weapon) 
				? CConfigBlocks.GetWeaponDamageInfo(handBlock.type) 
				: CConfigGame.Player.C_HAND_DAMAGE_INFO;

			damageInfo.source = transform;

			return damageInfo;
		}
	}

	protected float npcDistance {
	    get { return handBlock == null ? 3f : handBlock.range; }
	}
	
	/// <summary>
	/// Tests CrossPlatformInputManager.mousePosition, not lastTouchPos, against the UI.
	/// </summary>
	private bool notTouchOnUI {
		get { return !menuManager.IntersectsWithUI (CrossPlatformInputManager.mousePosition); }
	}
	
	private bool isTap {
        get { return fpsTouchController.isTap && notTouchOnUI; }
    }

    private bool isHold {
        get { return fpsTouchController.isHold && notTouchOnUI; }
    }

    private bool isTouch {
        get { return fpsTouchController.isAnyTouch && notTouchOnUI; }
    }

    /// <summary>
    /// Example: handSpeed 0.5 and last use at 10.0 s means the next use is allowed from 10.5 s.
    /// </summary>
    private bool isTimeToUseHand {
	    get { return Time.time - lastUsageTime >= handSpeed; }
	}
	
	#region PUBLIC_METHODS
	
	public void SetHand(CBlockDataBase pBlock) {
		handBlock = pBlock;
	}

	public void SetDirection(EDirection pDirection) {
		frontSide = pDirection;
    }

	#endregion

	#region PRIVATE_METHODS
	
	private void Awake () {
		// The camera's far clip plane is taken from the game's render distance.
		Camera.main.farClipPlane = MonoSingletonPersistent<CCraftingDead>.Instance.renderDistance;

        gameController = MonoSingleton<CInGameController>.Instance;
		world = gameController.world;
		playerManager = gameController.playerManager;
		menuManager = gameController.menuManager;
        fpsTouchController = gameController.fpsTouchController;

        blockParticleEmitter = blockParticleSystem.GetComponent<ParticleSystem>();
	    blockParticleEmitter.Play();
	}
	
	private void Update () {
        if (gameController.paused) return;

        // The ray reaches at least 5 units even when the NPC range is shorter; NPC hits are still
        // limited to npcDistance in WeaponHandle.
        var dist = Mathf.Max(npcDistance, 5);
		RaycastHit hit;
		var ray = Camera.main.ScreenPointToRay(fpsTouchController.lastTouchPos);
		var rayCast = Physics.Raycast(ray, out hit, dist);

        if (rayCast) {
			// The target outline is shown only while a tracked touch is active.
			if (isTouch) ShowGreenBox(hit); else outlineBox.Hide();

		    // pokud nemam v ruce zadny blok, nebo se drží klik, tak zbraň
		    if (handBlock == null || handBlock.category == EBlockCategory.Weapon || isHold) {
                // A hold damages repeatedly, once every handSpeed seconds, while a tap damages
                // once.
                var canDamage = (isTap || isHold) && isTimeToUseHand;
                WeaponHandle(hit, canDamage);
            }
            else 
                BuildHandle(hit);
		} else {
			outlineBox.Hide();
			healthSlider.HideSlider();
		}
	}
	
	private void BuildHandle (RaycastHit pHit) {
		var canBuild = isTap && isTimeToUseHand;
		// The cooldown and hand animation start before the target is checked, so a tap on a
		// disallowed object still uses the hand.
		if (canBuild) OnHandUsed();
		
		// Building is allowed only onto objects whose GameObject name is listed.
		if (Array.IndexOf(allowedBlocksToBuild, pHit.transform.gameObject.name) == -1) return;
		
		// Steps half a unit out along the face normal into the neighbouring cell. Example: hit
		// (3.2, 5.5, 2.1) on an upward face gives cell (3, 6, 2).
		var position = new CPosition3(
		    Mathf.RoundToInt(pHit.point.x + pHit.normal.x/2),
			Mathf.RoundToInt(pHit.point.y + pHit.normal.y/2),
			Mathf.RoundToInt(pHit.point.z + pHit.normal.z/2)
		);

		// A 0.4 radius sphere at the cell centre blocks placement if any collider, such as the
		// player or an NPC, is there.
		if (canBuild && Physics.OverlapSphere(position.ToVector3(), 0.4f).Length == 0) {
			var success = world.CreateBlock(handBlock.type, position, true, false, true,
                                            fpsTouchController.ComputeBlockDirection(frontSide));
			if (success) {
				// The piece is removed from the player only when the world accepted the block.
				playerManager.RemovePiece(handBlock.type);
				outlineBox.Hide();
			    healthSlider.HideSlider();
			}
		}
	}

	private void WeaponHandle (RaycastHit pHit, bool pCanDamage) {
		if (pCanDamage) OnHandUsed();

        // An NPC hit within range is handled here and returns, so the block behind it is not
        // damaged.
        if (pHit.distance <= npcDistance) {
            var npc = pHit.transform.gameObject.GetComponent<CNpcBase>();
            if (npc != null) {
                healthSlider.ShowSlider(npc.damageHandler);
                outlineBox.Hide();
                if (pCanDamage) {
                    npc.GetDamage(currentDamageInfo);
                    if (npc.damageHandler.dead) healthSlider.HideSlider();
                }
                return;
            }
        }

        // Steps 1/20 unit back into the hit block before rounding. Example: hit (3.2, 5.5, 2.1) on
        // an upward face gives y 5.45, which rounds to cell (3, 5, 2).
        var cubePosition = new Vector3(Mathf.RoundToInt(pHit.point.x - pHit.normal.x/20),
			                           Mathf.RoundToInt(pHit.point.y - pHit.normal.y/20),
		                               Mathf.RoundToInt(pHit.point.z - pHit.normal.z/20));

	    var block = world.GetBlock(cubePosition);

		if (block == null) {
			outlineBox.Hide();
            healthSlider.HideSlider();
			return;
		} else {
		    healthSlider.ShowSlider(block.damageHandler);
        }

	    if (pCanDamage) {
		    // The particle burst is moved to the block and given its texture; Stop and Clear
		    // restart it, so each hit shows a fresh burst.
		    blockParticleSystem.transform.position = cubePosition;
	        blockParticleMaterial.SetTexture("_MainTex", block.Texture);
		    blockParticleEmitter.Stop();
		    blockParticleEmitter.Clear();
		    blockParticleEmitter.Play();
			
		    block.GetDamage(currentDamageInfo);
            healthSlider.AnimateSlider(block.damageHandler);
			if (block.damageHandler.dead) {
				outlineBox.Hide();
				// A destroyed block is added to the player's pieces.
				playerManager.AddPiece(block.type);
			}
	    }
	}

	private void ShowGreenBox (RaycastHit pHit) {
        var npc = pHit.transform.gameObject.GetComponent<CNpcBase>();
        // No outline is drawn on NPCs.
        if (npc) return;

		var cubePositionX = Mathf.RoundToInt(pHit.point.x - pHit.normal.x/20);
		var cubePositionY = Mathf.RoundToInt(pHit.point.y - pHit.normal.y/20);
		var cubePositionZ = Mathf.RoundToInt(pHit.point.z - pHit.normal.z/20);
		outlineBox.Show(new Vector3 (cubePositionX, cubePositionY, cubePositionZ));
	}
	
	private void OnHandUsed () {
		lastUsageTime = Time.time;
		handChunk.AnimateUsingObject();
	}

	#endregion
}

}
