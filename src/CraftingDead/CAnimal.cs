using UnityEngine;
namespace CraftingDead
{
	public class CAnimal : CNpcBase
	{
		protected override void UpdateBehavior()
		{
			// Any missing health makes the animal turn in response to its last attacker instead of
			// wandering.
			if (this.damageHandler.health < this.damageHandler.maxHealth)
			{
				// The point mirrored from the attacker through the animal, levelled to the animal's
				// own height, so it looks away from the attacker.
				Vector3 lookTarget = 2 * this.transform.position - this.damageHandler.lastDamageSource.position;
				lookTarget.y = this.transform.position.y;
				this.transform.LookAt(lookTarget);
				return;
			}
			MakeRandomDecision();
		}
		protected override void FixedUpdateBehavior()
		{
			if (this.movingState == CNpcBase.EMovingState.Moving)
			{
				MoveForward(false);
				return;
			}
		}
	}
}
