using UnityEngine;

/// <summary>
/// A crafting slot group; it keeps the item type it now shows.
/// </summary>
public class SlotGroup : MonoBehaviour {
	public string itemType;

	public void GetItemType(string itemName)
	{
		itemType = itemName;
	}
}
