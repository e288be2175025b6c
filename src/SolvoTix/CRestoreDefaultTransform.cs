/*
 * Remembers an object's local position, scale, rotation and, for UI elements, size, and restores
 * them each time the object is enabled. The first enable only captures the values, and later
 * enables write them back, using the RectTransform when one exists. SetDefaultTransform can be
 * called at any time to capture the current state instead.
 */
using UnityEngine;

using UnityEngine.UI;

namespace SolvoTix {
	public class CRestoreDefaultTransform : MonoBehaviour {
		private bool inited;

		private Vector2 defaultSize;
		private Vector3 defaultPosition;
		private Vector3 defaultScale;
		private Quaternion defaultRotation;

		private Transform _transformComponent;
		private RectTransform _rectTransformComponent;
		private Transform transformComponent {
			get{
				if (this._transformComponent == null) {
					this._transformComponent = gameObject.GetComponent<Transform>();
				}

				return this._transformComponent;
			}
		}
		private RectTransform rectTransformComponent {
			get{
				// On an object without a RectTransform this stays null, so the lookup repeats on
				// every access.
				if (this._rectTransformComponent == null) {
					this._rectTransformComponent = gameObject.GetComponent<RectTransform>();
				}

				return this._rectTransformComponent;
			}
		}

		void OnEnable(){
			if (!inited) {
				SetDefaultTransform();
				return;
			}
			if (rectTransformComponent != null) {
				rectTransformComponent.localPosition = defaultPosition;
				rectTransformComponent.localScale = defaultScale;
				// Rotation is stored and restored in world space while position and scale are
				// local, so a rotated parent changes how the restored object ends up.
				rectTransformComponent.rotation = defaultRotation;
				// Size is restored only for RectTransforms; the plain Transform branch has no
				// size.
				rectTransformComponent.sizeDelta = defaultSize;
			} else {
				transformComponent.localPosition = defaultPosition;
				transformComponent.localScale = defaultScale;
				transformComponent.rotation = defaultRotation;
			}
		}

		public void SetDefaultTransform(){
			// A null RectTransform picks the overload that leaves defaultSize untouched.
			if (rectTransformComponent != null) {
				SetDefaultTransform(rectTransformComponent);
			} else {				
				SetDefaultTransform(transformComponent);
			}
		}

		public void SetDefaultTransform(Transform transform){
			defaultPosition = transform.localPosition;
			defaultScale = transform.localScale;
			defaultRotation = transform.rotation;
			inited = true;
		}

		public void SetDefaultTransform(RectTransform transform){
			defaultPosition = transform.localPosition;
			defaultScale = transform.localScale;
			defaultRotation = transform.rotation;
			defaultSize = transform.sizeDelta;
			inited = true;
		}
	}
}
