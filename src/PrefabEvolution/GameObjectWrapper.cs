/*
 * Wraps a GameObject so that its own active flag can be read and set through m_IsActive, which
 * forwards to activeSelf and SetActive.
 */
using UnityEngine;

namespace PrefabEvolution
{
    public class GameObjectWrapper
    {
        public GameObjectWrapper(GameObject target)
        {
            this.target = target;
        }

        public bool m_IsActive
        {
            get {  return target.activeSelf; }
            set {  target.SetActive(value); }
        }

        public GameObject target;
    }
}
