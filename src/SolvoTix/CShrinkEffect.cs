/*
 * Shrinks the object toward zero scale. Each enable restores the scale captured in Awake, then
 * after timer seconds calls Shrink every timer/100 seconds until disabled. Each call moves the
 * scale Time.deltaTime*speed of the remaining way, e.g. 0.016*10 = 16%.
 */
using UnityEngine;

namespace SolvoTix {
	public class CShrinkEffect : MonoBehaviour {
		[SerializeField, TooltipAttribute("Udává, za jak dlouho se má objekt začít změnšovat")]
		protected float timer;
		[SerializeField, TooltipAttribute("Udává, jak rychle se má objekt zmenšovat")]
		protected float speed = 10f;

		private Transform objectTransform;
		private Vector3 defaultScale;

		protected virtual void Awake() {
			this.objectTransform = this.gameObject.transform;
			this.defaultScale = this.objectTransform.localScale;
		}
		protected virtual void OnEnable(){
			this.objectTransform.localScale = this.defaultScale;
            this.InvokeRepeatingX(this.Shrink, this.timer, this.timer/100f);
		}
        protected virtual void OnDisable() {
            this.CancelInvokeX();
        }
		private void Shrink(){
			this.objectTransform.localScale = Vector3.Lerp(this.objectTransform.localScale, Vector3.zero, Time.deltaTime * this.speed);
		}
	}
}
