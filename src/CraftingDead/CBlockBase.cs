/*
 * Declares an empty abstract class with no members.
 */
namespace CraftingDead
{
    public abstract class CBlockBase
    {
        
    }
}
