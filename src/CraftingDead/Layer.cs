/*
 * Layer indices looked up by name once, when the class is first used; LayerMask.NameToLayer
 * returns -1 for a name not defined in the project.
 */
using UnityEngine;

namespace CraftingDead
{
    public static class Layer
    {
        public static int Default = LayerMask.NameToLayer("Default");
        public static int UI = LayerMask.NameToLayer("UI");
        public static int IgnoreRaycast = LayerMask.NameToLayer("Ignore Raycast");
        public static int BuildableObject = LayerMask.NameToLayer("Buildable Object");
        public static int NPC = LayerMask.NameToLayer("NPC");
        public static int Sprite = LayerMask.NameToLayer("Sprite");
    }
}
