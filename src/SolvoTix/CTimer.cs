/*
 * Persistent singleton that measures frame time from realtimeSinceStartup, so Time.timeScale has
 * no effect on deltaTime. The first Update after creation or Init reports 0, dropping any gap
 * since the previous measurement.
 */
using UnityEngine;

namespace SolvoTix {
    public class CTimer : MonoSingletonPersistent<CTimer> {
        private float timeAtLastFrame;
        private float timeScale = 1;
        private bool isFirstFrame = true;


        public float deltaTime { get; private set; }

        void Update() {
            var realtimeSinceStartup = Time.realtimeSinceStartup;
            this.deltaTime = (realtimeSinceStartup - this.timeAtLastFrame) * this.timeScale;
            if (this.isFirstFrame) {
                this.deltaTime = 0;
                this.isFirstFrame = false;
            }
            this.timeAtLastFrame = realtimeSinceStartup;
        }

        public void Init() {
            this.isFirstFrame = true;
        }
    }
}
