namespace CraftingDead
{
	/// <summary>
	/// Anything that takes hits: blocks, NPCs and the player.
	/// </summary>
	public interface IDamageable
	{
		CDamageHandler damageHandler { get; }

		void GetDamage(DamageInfo pDamageInfo);
	}
}
