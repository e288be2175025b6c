/*
 * Static helpers: Create<T> accepts only reference types with a public parameterless constructor,
 * and IsBuildingPlayer is a read-only static bool.
 */
namespace PrefabEvolution
{
    public static class Utils
    {
        public static T Create<T>() where T : class, new ()
        {
            return null;
        }

        public static bool IsBuildingPlayer
        {
            get
            {
                return false;
            }
        }
    }
}
