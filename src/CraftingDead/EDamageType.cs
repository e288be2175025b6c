namespace CraftingDead
{
	/// <summary>
	/// Material class of a damageable thing; it picks the matching amount of a DamageInfo.
	/// </summary>
	public enum EDamageType
	{
		DamageSoft,
		DamageWood,
		DamageHard,
		DamageEnemy
	}
}
