using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Every accessor returns null here; subclasses override only the parts their item has.
/// </summary>
public class StyledItem : MonoBehaviour {
	
	// Default virtual methods to make combo box work with more than just text
	public virtual void Populate(object o) { }
	
	public virtual Selectable GetSelectable() { return null; }

	public virtual Button GetButton() { return null; }
	
	public virtual Text GetText() { return null; }
	
	public virtual RawImage GetRawImage() { return null; }
	
	public virtual Image GetImage() { return null; }
}
