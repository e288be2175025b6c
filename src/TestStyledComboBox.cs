/*
 * Fills the assigned StyledComboBox with eleven fixed strings on start as sample content.
 */
using UnityEngine;

public class TestStyledComboBox : MonoBehaviour {

	public StyledComboBox comboBox;

	// Use this for initialization
	void Start () {
		comboBox.AddItems(new object[]{
			"Test1",
			"Test2",
			"Test3",
			"Unity",
			"Needs",
			"A",
			"Better",
			"Encapsulation",
			"System",
			"Than",
			"Prefabs"
		});
	}
}
