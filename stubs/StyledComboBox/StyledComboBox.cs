// Stand-in for StyledComboBox (Styled Combo Box UI asset, as the project calls it): plain, headless; the items are kept, not drawn.
using System;
using System.Collections.Generic;

/// <summary>
/// A combo box of items. No one picks an item here, so OnSelectionChange is never raised.
/// </summary>
public class StyledComboBox : StyledItem
{
	public event Action OnSelectionChange;

	private List<object> items = new List<object>();

	public void AddItems(params object[] pList)
	{
		items.AddRange(pList);
	}
}
