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
				// This negates the attacker's world position, not a direction. The target is then
				// levelled to the animal's own height.
				Vector3 vector = -this.damageHandler.lastDamageSource.transform.position;
				vector.y = this.transform.position.y;
				this.transform.LookAt(vector);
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
