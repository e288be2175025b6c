/*
 * Extension methods on UnityEngine.Object that set or clear chosen hideFlags bits. OR adds the
 * bits and AND with the complement removes them, so all other bits stay as they were.
 */
using UnityEngine;

namespace PrefabEvolution
{
    internal static class PEHideFlagsUtility
    {
        internal static void HideFlagsSet(this Object obj, HideFlags flags, bool value)
        {
            // Example: with HideInHierarchy already set, HideFlagsSet(obj, DontSave, false) clears
            // only the DontSave bits and keeps HideInHierarchy.
            if (value)
                AddHideFlags(obj, flags);
            else
                RemoveHideFlags(obj, flags);
        }

        internal static void AddHideFlags(this Object obj, HideFlags flags)
        {
            obj.hideFlags = (obj.hideFlags | flags);
        }

        internal static void RemoveHideFlags(this Object obj, HideFlags flags)
        {
            obj.hideFlags = (obj.hideFlags & ~flags);
        }
    }
}
