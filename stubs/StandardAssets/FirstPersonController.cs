// Stand-in for UnityStandardAssets.Characters.FirstPerson.FirstPersonController (Unity Standard Assets, as modified by the project): plain, headless.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.FirstPerson
{
	/// <summary>
	/// While enabled, walks its CharacterController by the Horizontal/Vertical axes along its facing, falling unless flying.
	/// </summary>
	[RequireComponent(typeof(CharacterController))]
	public class FirstPersonController : MonoBehaviour
	{
		[SerializeField]
		private float m_WalkSpeed = 5f;
		private bool m_Flying;
		private float m_FallSpeed;

		/// <summary>
		/// From now on no gravity pulls the player down.
		/// </summary>
		public void Fly()
		{
			m_Flying = true;
		}

		private void Update()
		{
			CharacterController tController = GetComponent<CharacterController>();
			Vector3 tMove = (transform.forward * CrossPlatformInputManager.GetAxis("Vertical") + transform.right * CrossPlatformInputManager.GetAxis("Horizontal")) * m_WalkSpeed;
			if (!m_Flying)
			{
				// Gravity builds up while falling and starts again from one frame's pull on the ground.
				m_FallSpeed = (tController.isGrounded ? 0 : m_FallSpeed) + 9.81f * Time.deltaTime;
				tMove.y -= m_FallSpeed;
			}
			tController.Move(tMove * Time.deltaTime);
		}
	}
}
