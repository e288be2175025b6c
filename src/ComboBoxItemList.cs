/*
 * Copies the inspector-filled List into the required StyledComboBox on start, then destroys this
 * component so it runs only once.
 */
using UnityEngine;

using UnityEngine.UI;

[RequireComponent(typeof(StyledComboBox))]
public class ComboBoxItemList : MonoBehaviour {

	public string[] List;

	// Use this for initialization
	void Start () {
		GetComponent<StyledComboBox>().AddItems(List);
		Destroy(this);
	}
}
