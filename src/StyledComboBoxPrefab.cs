/*
 * Holds inspector references to a styled combo box prefab's menu item, item root and item panel.
 */
using UnityEngine;

public class StyledComboBoxPrefab : MonoBehaviour {
	public RectTransform menuItem;
	public RectTransform itemRoot;
	public CanvasGroup itemPanel;
}
