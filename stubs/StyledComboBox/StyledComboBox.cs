// Stand-in for StyledComboBox (Styled Combo Box UI asset, as the project calls it): plain, headless; the items are kept, not drawn.
using System;
using System.Collections.Generic;

/// <summary>
/// A combo box of items with one selected; a change of the selection raises OnSelectionChange.
/// </summary>
public class StyledComboBox : StyledItem
{
	public event Action OnSelectionChange;

	private List<object> items = new List<object>();
	private int selectedIndex;

	public void AddItems(params object[] pList)
	{
		items.AddRange(pList);
	}

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			if (selectedIndex == value)
				return;
			selectedIndex = value;
			if (OnSelectionChange != null)
				OnSelectionChange();
		}
	}
}
