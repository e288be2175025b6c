/*
 * Builds one load button per saved world each time the menu is enabled and destroys them when it
 * is disabled. Buttons sit in a two-column grid inside a container whose height grows with the
 * rows, and the scrollbar moves the container.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace CraftingDead
{
    public class CUILoadingBlockMenu : CMonoBehaviour
    {
        [SerializeField]
        public GameObject loadButtonPrefab;
        [SerializeField]
        public RectTransform containerTransform;
        [SerializeField]
        public float buttonXPosition;
        [SerializeField]
        public Vector2 startPosition;
        [SerializeField]
        public Scrollbar scrollBarGameObject;

        private GameObject[] buttons;

        private void OnEnable()
        {
            List<string> savedWorlds = MonoSingletonPersistent<CCraftingDead>.Instance.storage.GetSavedWorlds();
            var count = savedWorlds.Count;
            if (count > 0)
            {
                buttons = new GameObject[count];
                for (int i = 0; i < count; i++)
                {
                    CreateButton(savedWorlds[i], i);
                }
            }
            // The scrollbar is usable only with more than four worlds, that is more than two full
            // rows.
            scrollBarGameObject.interactable = count > 4;
        }

        private void OnDisable()
        {
            // buttons stays null when no world was saved, so there is nothing to destroy.
            if (buttons != null)
            {
                foreach (GameObject button in buttons)
                {
                    Destroy(button);
                }
                buttons = null;
            }
        }

        private void CreateButton(string pWorldName, int pWorldIndex)
        {
            GameObject button = Instantiate(loadButtonPrefab);
            button.name = "ButtonLoadWorld_" + pWorldName;
            button.transform.SetParent(containerTransform, false);
            // Even indices go to the left column and odd ones to the right; rows are index / 2
            // spaced 120 apart, so index 3 lands right at startPosition.y - 120.
            float xPos = startPosition.x + ((pWorldIndex % 2) == 0 ? -buttonXPosition : buttonXPosition);
            float yPos = startPosition.y - ((pWorldIndex / 2) * 120);
            button.transform.localPosition = new Vector3(xPos, yPos);

            var cuiLoadGameButton = button.GetComponent<CUILoadGameButton>();
            cuiLoadGameButton.SetWorld(pWorldName);

            var sizeDelta = containerTransform.sizeDelta;
            // Height is rows so far times 115, so after the last button it covers all rows: five
            // worlds end at index 4, three rows, 345.
            sizeDelta.y = ((pWorldIndex / 2) + 1) * 115;
            containerTransform.sizeDelta = sizeDelta;

            buttons[pWorldIndex] = button;
        }

        public void ScrollBarValueChanged(float pValue)
        {
            var pos = containerTransform.anchoredPosition;
            // Scroll offset is value times container height: 0.5 with 345 moves it up 172.5.
            pos.y = pValue * containerTransform.sizeDelta.y;
            containerTransform.anchoredPosition = pos;
        }
    }
}
