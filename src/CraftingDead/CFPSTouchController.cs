/*
 * Turns touch input into view rotation and sorts each finger into a tap, a hold or an ongoing
 * touch for other components to read. Update starts from the pain HUD's shake offset and adds
 * finger drag through ProcessTouch unless the cursor is shown. It then turns the camera around X
 * and this body around Y, and clamps the camera tilt. Per-finger state lives in touchData:
 * HandleBegin creates an entry, HandleEnd removes it, and the other handlers ignore fingers
 * without one, such as fingers that began over UI. isTap lasts a single frame, because it is
 * cleared at the start of the next ProcessTouch.
 */
namespace CraftingDead {

using System.Collections.Generic;
using SolvoTix;
using UnityEngine;

public class CFPSTouchController : CMonoBehaviour {
	[SerializeField] [Tooltip("Maximalny vertikalny uhol naklonmenia hlavy")]
	private float maximumRotationY = 90f;
    
	[SerializeField] [Tooltip("Miminalny vertikalny uhol naklonmenia hlavy")]
	private float minimumRotationY = -90f;

    [SerializeField] [Tooltip("Po akom case sa zaregistruje drzanie prsta na mieste")]
    private float holdDelay = 1f;

    [SerializeField] [Tooltip("Maximalny pohyb, pri ktorom sa este bude stavat")]
    private float minimumTouchMovement = 1f;

    [SerializeField] [Tooltip("Interpolacny faktor mysi")]
    private float interpolationFactor = 0.2f;
    
	[SerializeField] private CPainHUD painHud;

	/// <summary>
	/// Per-finger record: holdTime is when the finger began or last moved past the threshold;
	/// firstPhase records whether its first settled phase was movement or rest; hasMoved, once
	/// true, rules out a tap.
	/// </summary>
	private struct TouchInfo {
	    public float holdTime;
	    public bool lastPhaseMoved;
	    public bool hasMoved;
	    public TouchPhase firstPhase;
	}

    public bool isTap { get; private set; }
    public bool isHold { get; private set; }
    public bool isAnyTouch { get; private set; }

    public bool leftClick { get; private set; }
    public bool rightClick { get; private set; }

    /// <summary>
    /// Screen position of the last tracked move, rest or tap; CHandPicker casts its ray from here,
    /// so the ray keeps its last value between touches.
    /// </summary>
    public Vector2 lastTouchPos { get; private set; }

	private Transform cameraTransform;

	private CInGameController inGameController;
	private CCraftingDead craftingDead;
 	private CInGameManager inGameManager;
    
    private float minimumTouchMovementPx;
    private float dpiFactor;

    private float oldX;
    private float oldY;

    private readonly Dictionary<int, TouchInfo> touchData = new Dictionary<int, TouchInfo>();
	
	#region LIFETIME

	private void Awake() {
		cameraTransform = Camera.main.GetComponent<Transform>();
		
		var rb = GetComponent<Rigidbody>();
		if (rb) rb.freezeRotation = true;

		craftingDead = MonoSingletonPersistent<CCraftingDead>.Instance;
		inGameController = MonoSingleton<CInGameController>.Instance;
        inGameManager = inGameController.menuManager;

        // pri nizkom DPI na zariadeni zvysime konstantu DPI
        var dpi = Screen.dpi;
        // Screen.dpi reads 0 when unknown, so out-of-range values fall back to 1.5; otherwise 320
        // dpi gives 3.2. Both sides of the movement test are scaled by the same factor, so that
        // test reduces to a raw delta magnitude above minimumTouchMovement.
        dpiFactor = dpi < 25 || dpi > 1000 ? 1.5f : dpi*0.01f;
        minimumTouchMovementPx = minimumTouchMovement*dpiFactor;
	}
	
	#endregion
	
	#region METHODS
	
	private void Update () {
		// Seeding from the shake offset applies camera shake even on frames without touch.
		var shake = painHud.shakeController.shakeOffset;

        float pitch = shake.x;
        float yaw = shake.y;

        if (!inGameController.cursorShown) {
            // With the swapped argument order here and in HandleMoved, horizontal drag (delta.x)
            // lands in pitch, which turns the body around Y, and vertical drag lands in yaw, which
            // tilts the camera around X.
            ProcessTouch(ref yaw, ref pitch);
        }

		// Negated because a negative X rotation tilts the view up in Unity, so an upward drag
		// (positive delta.y) raises the view.
		cameraTransform.Rotate(-yaw, 0f, 0f);
		transform.Rotate(0f, pitch, 0f);

		// Clamped after both rotations, so the accumulated tilt plus shake stays within
		// minimumRotationY..maximumRotationY.
		cameraTransform.localRotation = ClampRotationAroundXAxis (cameraTransform.localRotation);
	}

	private void ProcessTouch (ref float pitch, ref float yaw) {
        if (isTap)
            isTap = false;

        if (Input.touchCount > 0) {
            for (var i = 0; i < Input.touchCount; i++) {
                var touch = Input.GetTouch(i);

                switch (touch.phase) {
                    case TouchPhase.Began:
                        HandleBegin(touch);
                        break;
                    case TouchPhase.Moved:
                        HandleMoved(touch, ref pitch, ref yaw);
                        break;
                    case TouchPhase.Canceled:
                    case TouchPhase.Ended:
                        HandleEnd(touch);
                        break;
                    case TouchPhase.Stationary:
                        HandleStationary(touch);
                        break;
                }
            }
        }
	}

	private void HandleBegin(Touch touch) {
		// A finger that starts over UI gets no entry, so it neither rotates the view nor produces
		// a tap or hold for its whole life.
		if (inGameManager.IntersectsWithUI(touch.position)) return;

	    // Assigning a fresh struct also resets hasMoved to false if a fingerId is reused.
	    touchData[touch.fingerId] = new TouchInfo {
	        holdTime = Time.time,
	        firstPhase = TouchPhase.Began,
	        lastPhaseMoved = false
	    };

	    isAnyTouch = true;
	}

	private void HandleMoved (Touch touch, ref float pitch, ref float yaw) {
        var fingerId = touch.fingerId;
        if (!touchData.ContainsKey(fingerId)) return;
	    
        var delta = touch.deltaPosition;
        // Example: sensitivity 10 at 60 fps gives about 0.167, so a 12 px drag turns the view by
        // about 2 degrees.
        var sDeltaTime = craftingDead.sensitivity*Time.deltaTime;

        // Rotation is added before the threshold check, so even small drags turn the view.
        yaw += delta.x*sDeltaTime;
        pitch += delta.y*sDeltaTime;

        var movement = (delta*dpiFactor).magnitude;
        // Drags at or under the threshold count as rest, so small jitter still advances toward a
        // hold.
        if (movement > minimumTouchMovementPx) {
		    var t = touchData[fingerId];
		    t.holdTime = Time.time;
		    t.lastPhaseMoved = true;
		    t.hasMoved = true;
		    // Once firstPhase is Moved, the hold test in HandleStationary can never pass for this
		    // finger.
		    if (t.firstPhase == TouchPhase.Began) t.firstPhase = TouchPhase.Moved;
		    touchData[fingerId] = t;
            lastTouchPos = touch.position;
			isAnyTouch = true;
	    } else {
		    HandleStationary(touch);
	    }
	}

	private void HandleStationary(Touch touch) {
		var fingerId = touch.fingerId;
		// After isHold is set it stays true until some finger ends.
		if (isHold || !touchData.ContainsKey(fingerId)) return;
		
		var t = touchData[fingerId];
		t.lastPhaseMoved = false;
		// Example: holdDelay 1, finger began at 5.0 s and rests: the first rest frame sets
		// firstPhase to Stationary, and the first rest frame after 6.0 s sets isHold.
		if (t.firstPhase == TouchPhase.Stationary && Time.time - t.holdTime > holdDelay) isHold = true;
		if (t.firstPhase == TouchPhase.Began) t.firstPhase = TouchPhase.Stationary;
		touchData[fingerId] = t;
        lastTouchPos = touch.position;
		isAnyTouch = true;
	}
	
	private void HandleEnd(Touch touch) {
		var fingerId = touch.fingerId;
	    if (!touchData.ContainsKey(fingerId)) return;

		var t = touchData[fingerId];
		
		// A tap needs no hold, no movement past the threshold, and a duration under holdDelay, for
		// example a press of 0.3 s with holdDelay 1.
		if (!isHold && !t.hasMoved) {
			var delta = Time.time - t.holdTime;
			if (delta >= 0f && delta < holdDelay) {
				isTap = true;
	            lastTouchPos = touch.position;
			}
		}

	    // These shared flags are reset when any tracked finger ends, even if other tracked fingers
	    // remain down.
	    isHold = false;
	    isAnyTouch = false;
	    touchData.Remove(fingerId);
	}

    private void SimulateTouch(ref float pitch, ref float yaw) {
        if(Input.GetMouseButton(0)) {
            if (inGameManager.IntersectsWithUI(new Vector2(Input.mousePosition.x, Input.mousePosition.y))) return;

            var sDeltaTime = craftingDead.sensitivity*Time.deltaTime * 20;

            var dx = Input.GetAxis("Mouse X");
            var dy = Input.GetAxis("Mouse Y");

            pitch += Mathf.Lerp(dy, oldY, interpolationFactor)*sDeltaTime;
            yaw += Mathf.Lerp(dx, oldX, interpolationFactor)*sDeltaTime;

            oldX = dx;
            oldY = dy;
        }
    }

    /// <summary>
    /// After dividing by w, a pure X rotation has x equal to tan(angle/2). Example: a 120 degree
    /// tilt gives x = tan 60° ≈ 1.732; atan returns 60, doubled to 120, clamped to 90, and written
    /// back as tan 45° = 1. The y and z parts are kept unchanged.
    /// </summary>
    private Quaternion ClampRotationAroundXAxis (Quaternion pQuaternion) {
        pQuaternion.x /= pQuaternion.w;
        pQuaternion.y /= pQuaternion.w;
        pQuaternion.z /= pQuaternion.w;
        pQuaternion.w = 1.0f;

        var angleX = 2.0f*Mathf.Rad2Deg*Mathf.Atan(pQuaternion.x);

        angleX = Mathf.Clamp (angleX, minimumRotationY, maximumRotationY);
        pQuaternion.x = Mathf.Tan(0.5f*angleX/Mathf.Rad2Deg);
        return pQuaternion;
    }

	/// <summary>
	/// Rotates a direction by the camera's world yaw in quarter turns. Example: yaw 180 maps Front
	/// to Back. Yaw from 0 to 45 or above 315 returns the input unchanged.
	/// </summary>
	public EDirection ComputeBlockDirection(EDirection pDirection) {
		var rot = cameraTransform.eulerAngles.y;
		
		if (rot > 45 && rot <= 135) {
			if (pDirection == EDirection.Front) return EDirection.Right;
			if (pDirection == EDirection.Right) return EDirection.Back;
			if (pDirection == EDirection.Back) return EDirection.Left;
			if (pDirection == EDirection.Left) return EDirection.Front;
		}
		
		if (rot > 135 && rot <= 225) {
			if (pDirection == EDirection.Front) return EDirection.Back;
			if (pDirection == EDirection.Right) return EDirection.Left;
			if (pDirection == EDirection.Back) return EDirection.Front;
			if (pDirection == EDirection.Left) return EDirection.Right;
		}
		
		if (rot > 225 && rot <= 315) {
			if (pDirection == EDirection.Front) return EDirection.Left;
			if (pDirection == EDirection.Left) return EDirection.Back;
			if (pDirection == EDirection.Back) return EDirection.Right;
			if (pDirection == EDirection.Right) return EDirection.Front;
		}

		return pDirection;
	}
	#endregion
}

}
