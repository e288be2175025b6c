/*
 * Moves an object back and forth between its starting local position and that position offset by
 * deltaPosition with chained LeanTween moves. Both positions are captured on the first StartMoving
 * call, and later starts snap back to the start first. counter gives the number of round trips,
 * and a negative value moves until StopMoving.
 */
using UnityEngine;

using UnityEngine.UI;

namespace SolvoTix {
	public class CMovingAnimationComponent : MonoBehaviour {
		[SerializeField]
		private float deltaTime = 1.0f;
		[SerializeField]
		private Vector2 deltaPosition;
		[SerializeField]
		private int counter = -1;
		private int actualCounter;
		private bool inited = false;
		private bool active = false;

		private Vector2 defaultPosition;
		private Vector2 newPosition;


		void Start () {
			StartMoving();
		}

		public void StartMoving(){
			StartMoving(this.counter);
		}

		public void StartMoving(int count){
			if (count == 0) return;
			if (active) return;

			if (!inited) {
				defaultPosition = gameObject.transform.localPosition;
				// The target is computed only once, so changing deltaPosition after the first
				// start has no effect.
				newPosition = defaultPosition + deltaPosition;
				inited = true;
			} else {
				Reset();	
			}	
			
			actualCounter = count;
			active = true;			
			Move();
		}

		public void StopMoving(){
			active = false;
			LeanTween.cancel(gameObject, false);
			Reset();
		}
			
		void Move(){			
			if (active && actualCounter != 0) {
				LeanTween.moveLocal(gameObject, newPosition, deltaTime).setOnComplete(MoveBack).init();
				// Only positive counts are consumed; count 1 makes one trip out, after which
				// MoveBack takes the else branch.
				if (actualCounter > 0) --actualCounter;	
			}						
		}

		void MoveBack(){
			if (active && actualCounter != 0) {
				LeanTween.moveLocal(gameObject, defaultPosition, deltaTime).setOnComplete(Move).init();
			} else {
				// Return move has no callback, which ends the loop, and clearing active lets
				// StartMoving run again.
				LeanTween.moveLocal(gameObject, defaultPosition, deltaTime).init();
				active = false;			
			}	
		}

		

		public void Reset(){
			if (!inited) return;
			gameObject.transform.localPosition = defaultPosition;
		}

	}
}
