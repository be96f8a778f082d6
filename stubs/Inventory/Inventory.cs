// Replacement of the inventory asset, written from its callers here: the item that a slot or a pick-up
// carries, and the pick-up, which hands its item on to the game's crafting inventory (CraftSystemNew).
using UnityEngine;

public class Inventory : MonoBehaviour { }

[System.Serializable]
public class Item
{
    public string itemName;
    public int itemID;
}

public class ItemOnObject : MonoBehaviour { public Item item = new Item(); }

/// <summary>A drop: once the player is within reach, its item goes to the crafting inventory and the drop is gone.</summary>
public class PickUpItem : MonoBehaviour
{
    public Item item = new Item();
    const float Reach = 1.5f;

    void Update()
    {
        GameObject player = GameObject.FindWithTag("Player");
        if (player == null || Vector3.Distance(player.transform.position, transform.position) > Reach) return;
        CraftSystemNew.instance.AddItemToInventory(item.itemName);
        Destroy(gameObject);
    }
}
