/*
 * Moves and turns a first-person body from touch-controller values each frame. Movement goes
 * through a CharacterController: while grounded the joystick becomes a local direction, with an
 * optional jump, and gravity is applied every frame, so airborne motion keeps its last horizontal
 * speed. Rotation adds FPTouchControllerValue.Rotation into yaw and pitch, clamps them and applies
 * them on top of the rotation cached in Start.
 */
using UnityEngine;

namespace CraftingDead
{
    public class CPlayer : CMonoBehaviour
    {
        public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
        public RotationAxes axes = RotationAxes.MouseXAndY;
        /// <summary>
        /// Accumulated yaw and pitch in degrees, relative to originalRotation.
        /// </summary>
        private float rotationX = 0F;
        private float rotationY = 0F;
        private Quaternion originalRotation;

        public float speed = 6.0F;
        public float jumpSpeed = 8.0F;
        public float gravity = 20.0F;

        private Vector3 moveDirection = Vector3.zero;

        public float sensitivityX = 15F;
        public float sensitivityY = 15F;

        public float minimumX = -360F;
        public float maximumX = 360F;

        public float minimumY = -60F;
        public float maximumY = 60F;

        private void Update()
        {
            CharacterController controller = GetComponent<CharacterController>();
            if (controller.isGrounded)
            {
                moveDirection = new Vector3(FPTouchControllerValue.Joystick.x, 0, FPTouchControllerValue.Joystick.y);
                moveDirection = transform.TransformDirection(moveDirection);
                moveDirection *= speed;
                if (Input.GetButton("Jump"))
                    moveDirection.y = jumpSpeed;

            }
            // Vertical speed drops by gravity * deltaTime each frame; at 20 and a 0.02 s frame
            // that is 0.4 per frame, and a jump starts it at jumpSpeed.
            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);

            if (axes == RotationAxes.MouseXAndY)
            {
                rotationX += FPTouchControllerValue.Rotation.x * sensitivityX;
                rotationY += FPTouchControllerValue.Rotation.y * sensitivityY;

                rotationX = ClampAngle(rotationX, minimumX, maximumX);
                rotationY = ClampAngle(rotationY, minimumY, maximumY);

                Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
                // Pitch uses -right with +rotationY, which matches the MouseY branch using right
                // with -rotationY.
                Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, -Vector3.right);

                transform.localRotation = originalRotation * xQuaternion * yQuaternion;
            }
            else if (axes == RotationAxes.MouseX)
            {
                rotationX += FPTouchControllerValue.Rotation.x * sensitivityX;
                rotationX = ClampAngle(rotationX, minimumX, maximumX);

                Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
                transform.localRotation = originalRotation * xQuaternion;
            }
            else
            {
                rotationY += FPTouchControllerValue.Rotation.y * sensitivityY;
                rotationY = ClampAngle(rotationY, minimumY, maximumY);

                Quaternion yQuaternion = Quaternion.AngleAxis(-rotationY, Vector3.right);
                transform.localRotation = originalRotation * yQuaternion;
            }
        }

        void Start()
        {
            // Make the rigid body not change rotation
            Rigidbody rigidbody = GetComponent<Rigidbody>();
            if (rigidbody)
                rigidbody.freezeRotation = true;
            originalRotation = transform.localRotation;
        }

        /// <summary>
        /// Shifts by 360 only once, then clamps: 370 becomes 10, -370 becomes -10, and 70 with
        /// limits -60 and 60 returns 60.
        /// </summary>
        public static float ClampAngle(float angle, float min, float max)
        {
            if (angle < -360F)
                angle += 360F;
            if (angle > 360F)
                angle -= 360F;
            return Mathf.Clamp(angle, min, max);
        }
    }
}
