/*
 * Precomputes Animator hash ids for four names, so animator calls can pass ints instead of hashing
 * strings each time.
 */
using UnityEngine;

namespace CraftingDead
{
    public static class Animations
    {
        public static readonly int Idle = Animator.StringToHash("Idle");
        public static readonly int Walk = Animator.StringToHash("Walk");
        public static readonly int Jump = Animator.StringToHash("Jump");
        public static readonly int Attack = Animator.StringToHash("Attack");
    }
}
