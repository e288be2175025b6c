/*
 * Tracks one entity's health and armor and applies damage to it. Damage(DamageInfo) picks the
 * value that matches this handler's damageType and passes it to Damage(int). Damage(int) reduces
 * that value by armor and clamps health at zero. The source transform is recorded even when the
 * type matches no case. GainHealth caps health at maxHealth, and the armor methods keep armor
 * between 0 and 100.
 */
namespace CraftingDead
{
	using System;

	using UnityEngine;

	[Serializable]
	public class CDamageHandler
	{
		#region Constructors
		/// <summary>
		/// The chained constructor sets maxHealth from the current health, so maxHealth is copied
		/// afterwards; a handler at 40 of 100 would otherwise copy as 40 of 40.
		/// </summary>
		public CDamageHandler(CDamageHandler pDamageHandler)
			: this(pDamageHandler.health, pDamageHandler.armor, pDamageHandler.damageType, pDamageHandler.immortal, pDamageHandler.lastDamageSource)
		{
			this.maxHealth = pDamageHandler.maxHealth;
		}

		public CDamageHandler(int pHealth, int pArmor, EDamageType pDamageType, bool pImmortal = false, Transform pLastDamageSource = null)
		{
			this.maxHealth = (short) pHealth;
			this.health = (short) pHealth;
			this.armor = (short) pArmor;
			this.immortal = pImmortal;
			this.lastDamageSource = pLastDamageSource;
			this.damageType = pDamageType;
		}
		#endregion

		#region Properties

		public short health
		{
			get;
			private set;
		}

		public short maxHealth
		{
			get;
			private set;
		}

		public short armor
		{
			get;
			private set;
		}

		public Transform lastDamageSource
		{
			get;
			private set;
		}

		public bool immortal
		{
			get;
			private set;
		}

		public EDamageType damageType
		{
			get;
			private set;
		}

		public bool alive
		{
			get
			{
				return this.health > 0;
			}
		}

		public bool dead
		{
			get
			{
				return this.health <= 0;
			}
		}
		#endregion

		#region Public Methods
		public void Damage(DamageInfo pDamageInfo)
		{
			// With no default case, a damageType not listed here deals no damage, but
			// lastDamageSource is still updated.
			switch (this.damageType)
			{
				case EDamageType.DamageSoft:
					this.Damage(pDamageInfo.damageSoft);
					break;
				case EDamageType.DamageWood:
					this.Damage(pDamageInfo.damageWood);
					break;
				case EDamageType.DamageHard:
					this.Damage(pDamageInfo.damageHard);
					break;
				case EDamageType.DamageEnemy:
					this.Damage(pDamageInfo.damageEnemy);
					break;
			}

			this.lastDamageSource = pDamageInfo.source;
		}

		public void Damage(int pRawDamage)
		{
			if (this.immortal)
			{
				return;
			}

			// Integer armor reduction: raw 50 with armor 25 gives 50*100/125 = 40; with armor 100
			// it gives 50*25/125 = 10, so full armor still lets a fifth through.
			this.health -= (short) ((pRawDamage * (125 - this.armor)) / 125);
			if (this.health < 0)
			{
				this.health = 0;
			}
		}

		public void GainHealth(int pValue)
		{
			this.health = (short) Mathf.Min(this.health + pValue, this.maxHealth);
		}

		public void GainArmor(int pValue)
		{
			// Armor can only reach 100 this way, which keeps the divisor above the reduction term
			// in Damage.
			this.armor = (short) Mathf.Min(this.armor + pValue, 100);
		}

		public void LoseArmor(int pValue)
		{
			this.armor = (short) Mathf.Max(this.armor - pValue, 0);
		}
		#endregion
	}
}
