/*
 * Debug-build overlay that draws frame time and FPS in the top-left corner; other builds destroy
 * it in Start.
 */
using UnityEngine;

namespace CraftingDead
{
    public class CUIFpsDisplayScript : CMonoBehaviour
    {
        private float deltaTime;
        private Rect rect;
        private GUIStyle style;
        private string version;

        void Start()
        {
            if (!Debug.isDebugBuild)
            {
                Destroy(gameObject);
                return;
            }

            // Uses integer maths: a 1080-pixel-high screen gives 21-pixel text and label height.
            rect = new Rect(5, 0, Screen.width, Screen.height * 2 / 100);
            style = new GUIStyle();

            style.alignment = TextAnchor.UpperLeft;
            style.fontSize = Screen.height * 2 / 100;
            style.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

        void Update()
        {
            // Moving average that gives each new frame a weight of 0.1: an average of 0.016 s plus
            // a 0.026 s frame gives 0.017 s.
            deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        }

        void OnGUI()
        {
            GUI.Label(rect, ((int)(deltaTime * 1000.0f)) + " ms (" + (int)(1.0f / deltaTime) + " FPS)", style);
        }
    }
}
