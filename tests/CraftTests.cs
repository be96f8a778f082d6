/*
 * Crafting tests build a fresh scene with Craft, then feed items through AddItemToInventory and
 * MakeCraft, stepping frames with Host.Step between calls where a check needs it. Slot groups are
 * checked through their tagged texts, recipe buttons through Shown, and stock through Count. The
 * last test plays the Game scene instead: a Wood block is mined and its drop walked onto before
 * crafting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Style = CraftSystemNew.CraftData.CraftStyle;

public class CraftTests : GameTest
{
    /// <summary>
    /// The index fixes each id: Grass 1, Dirt 2, Stone 3, Wood 4, Plank 5, Torch 6, Bread 7. So
    /// Plank needs Wood, Torch needs Wood and Stone, and Bread takes Grass or Dirt.
    /// </summary>
    static readonly string[] Items = { "Grass", "Dirt", "Stone", "Wood", "Plank", "Torch", "Bread" };

    /// <summary>Three recipes with their buttons, six slot groups and the item database; ids are 1 + the index in Items.</summary>
    static CraftSystemNew Craft()
    {
        for (int i = 0; i < 6; i++)
        {
            // Each group nests Slot, Frame and Text, with the tagged text two levels below the
            // group; the tests walk parent.parent back to the group's name.
            GameObject group = Obj("Slot" + i);
            group.AddComponent<SlotGroup>();
            Obj("Text", "slotText", Obj("Frame", parent: group)).AddComponent<Text>();
        }
        // The object stays inactive until its recipes and database are filled, so the component's
        // Awake and Start, which Unity runs only on activation, see the full lists.
        GameObject go = Obj("Craft", active: false);
        var craft = go.AddComponent<CraftSystemNew>();
        Recipe(craft, "Plank", Style.Single, 4);
        Recipe(craft, "Torch", Style.Multiple, 4, 3);
        Recipe(craft, "Bread", Style.Optional, 1, 2);
        foreach (string name in Items)
        {
            int id = Id(name);
            craft.itemDatabase.Add(new CraftSystemNew.ItemDatabase { itemName = name, itemID = id, item = new CraftSystemNew.MyItems { itemName = name, itemID = id, itemCount = 1 } });
        }
        go.SetActive(true);
        Host.Step();
        return craft;
    }

    static int Id(string name) { return System.Array.IndexOf(Items, name) + 1; }

    static void Recipe(CraftSystemNew craft, string name, Style style, params int[] needs)
    {
        Obj(name).AddComponent<Button>().gameObject.AddComponent<CanvasGroup>().alpha = 0;
        var data = new CraftSystemNew.CraftData { craftName = name, craftStyle = style };
        (style == Style.Optional ? data.craftNeedOptionalItem : data.craftNeedItem).AddRange(needs);
        craft.craftData.Add(data);
    }

    static bool Shown(string recipe)
    {
        CanvasGroup c = GameObject.Find(recipe).GetComponent<CanvasGroup>();
        // A button must be fully shown or fully hidden: alpha 1 has to come with interactable and
        // raycast blocking, else the assertion fails.
        Assert.Equal(c.alpha == 1, c.interactable && c.blocksRaycasts);
        return c.alpha == 1;
    }

    static int Count(CraftSystemNew craft, string name)
    {
        var item = craft.myItems.Find(x => x.itemName == name);
        return item == null ? 0 : item.itemCount;
    }

    [Fact]
    public void PickingUpCountsItemsIntoTheirSlotGroups()
    {
        CraftSystemNew craft = Craft();
        // Though six texts were tagged in Craft, none may be found before the first pickup.
        Assert.Empty(GameObject.FindGameObjectsWithTag("slotText"));
        craft.AddItemToInventory("Wood");
        craft.AddItemToInventory("Stone");
        craft.AddItemToInventory("Wood");

        GameObject wood = GameObject.Find("WoodA"), stone = GameObject.Find("StoneA");
        Assert.Equal("Wood x2", wood.GetComponentInChildren<Text>().text);
        Assert.Equal("Stone x1", stone.GetComponentInChildren<Text>().text);
        Assert.Equal("Wood", wood.GetComponent<SlotGroup>().itemType);
        // Groups are taken in pickup order, so Wood, picked up first, comes first.
        Assert.Equal(new[] { "WoodA", "StoneA" }, GameObject.FindGameObjectsWithTag("slotText").Select(t => t.transform.parent.parent.name));

        craft.AddItemToInventory("Grass");
        Host.Step();
        // Torch takes one Wood and the only Stone (Wood 2 → 1, Stone 1 → 0), so StoneA must leave
        // the list and TorchA follow GrassA; the later Wood only adds to WoodA.
        craft.MakeCraft("Torch");
        Host.Step();
        craft.AddItemToInventory("Wood");
        Assert.Equal(new[] { "WoodA", "GrassA", "TorchA" }, GameObject.FindGameObjectsWithTag("slotText").Select(t => t.transform.parent.parent.name));
    }

    [Fact]
    public void RecipesShowWhileTheyCanBeMadeAndMakingUsesTheirItems()
    {
        CraftSystemNew craft = Craft();
        Assert.False(Shown("Plank") || Shown("Torch") || Shown("Bread"));
        craft.AddItemToInventory("Wood");
        craft.AddItemToInventory("Wood");
        Host.Step();
        Assert.True(Shown("Plank"));
        Assert.False(Shown("Torch"));

        craft.AddItemToInventory("Stone");
        Host.Step();
        Assert.True(Shown("Torch"));
        craft.MakeCraft("Torch");
        // Torch took one Wood and the single Stone: Wood 2 → 1, Stone 1 → 0, Torch 0 → 1.
        Assert.Equal((1, 0, 1), (Count(craft, "Wood"), Count(craft, "Stone"), Count(craft, "Torch")));
        Host.Step();
        Host.Step();
        Assert.False(Shown("Torch") || craft.craftData[1].isCraftable);
        Assert.True(Shown("Plank"));
        // With Stone gone the call must change nothing: Wood stays 1 and Torch stays 1.
        craft.MakeCraft("Torch");
        Assert.Equal((1, 1), (Count(craft, "Wood"), Count(craft, "Torch")));

        craft.AddItemToInventory("Grass");
        Host.Step();
        Assert.True(Shown("Bread"));
        // Grass alone meets Bread's optional list, and making Bread uses it up.
        craft.MakeCraft("Bread");
        Assert.Equal((0, 1), (Count(craft, "Grass"), Count(craft, "Bread")));
        Host.Step();
        Host.Step();
        Assert.False(Shown("Bread"));
    }

    /// <summary>In the Game scene as the start builds it: a broken Wood block's drop is walked onto and made into a plank.</summary>
    [Fact]
    public void AWoodDropWalkedOntoMakesAPlankAndTheUsedUpWoodLeavesItsSlotGroup()
    {
        Obj("Generator").AddComponent<FlatMapGenerator>().GenerateTerrain(Map.instance);
        Put(16, 4, 19, "Wood");
        GameObject player = Game();
        // Fire held for 3.5 s at the screen centre is expected to break the Wood put at (16, 4,
        // 19); walking forward for 0.5 s then reaches its drop.
        Fire(true);
        Host.Run(3.5f);
        Fire(false);
        player.GetComponent<CharacterMotor>().inputMoveDirection = player.transform.forward;
        Host.Run(0.5f);
        GameObject group = GameObject.Find("WoodA");
        Assert.Equal("Wood x1", group.GetComponentInChildren<Text>().text);
        Assert.True(Shown("Plank"));
        // The plank takes the only Wood, so its group is expected to be renamed "empty" and
        // deactivated, leaving Plank alone in the inventory.
        CraftSystemNew.instance.MakeCraft("Plank");
        Host.Step();
        Assert.Equal("empty", group.name);
        Assert.False(group.activeSelf);
        Assert.Equal(new[] { "Plank" }, CraftSystemNew.instance.myItems.Select(x => x.itemName));
        Assert.Equal("Plank x1", GameObject.Find("PlankA").GetComponentInChildren<Text>().text);
    }
}
