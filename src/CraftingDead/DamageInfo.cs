/*
 * Carries one damage amount per target category, plus a force and a source transform.
 * CDamageHandler reads the field that matches its damageType. As a struct, it is copied on
 * assignment, so SetDamage changes only the copy it is called on.
 */
namespace CraftingDead
{
	using UnityEngine;

	public struct DamageInfo
	{
		#region Public fields
		public int damageSoft;

		public int damageWood;

		public int damageHard;

		public int damageEnemy;

		public float force;

		public Transform source;
		#endregion

		#region Constructors
		public DamageInfo(int pDamageSoft, int pDamageWood, int pDamageHard, int pDamageEnemy, float pForce = 0, Transform pSource = null)
		{
			this.damageSoft = pDamageSoft;
			this.damageWood = pDamageWood;
			this.damageHard = pDamageHard;
			this.damageEnemy = pDamageEnemy;
			this.force = pForce;
			this.source = pSource;
		}
		#endregion

		#region Public methods
		public void SetDamage(int pDamageSoft, int pDamageWood, int pDamageHard, int pDamageEnemy)
		{
			this.damageSoft = pDamageSoft;
			this.damageWood = pDamageWood;
			this.damageHard = pDamageHard;
			this.damageEnemy = pDamageEnemy;
		}

		/// <summary>
		/// Gives every category the same amount, so the target type no longer matters.
		/// </summary>
		public void SetDamage(int pDamage)
		{
			this.damageSoft = pDamage;
			this.damageWood = pDamage;
			this.damageHard = pDamage;
			this.damageEnemy = pDamage;
		}
		#endregion
	}
}
