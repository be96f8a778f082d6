// Replacement of the inventory asset, written from its callers here: only the item that a slot or a
// pick-up carries.
using UnityEngine;

public class Inventory : MonoBehaviour { }

[System.Serializable]
public class Item
{
    public string itemName;
    public int itemID;
}

public class ItemOnObject : MonoBehaviour { public Item item = new Item(); }

public class PickUpItem : MonoBehaviour { public Item item = new Item(); }
