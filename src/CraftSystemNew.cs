/*
 * Keeps the player's inventory as myItems, built from the itemDatabase entries, and keeps recipes
 * in craftData whose buttons are shown or hidden based on what is held. AddItemToInventory
 * increments or appends an entry and redraws every slot by list index, renaming each slot so
 * CheckItemExist can find it by item name plus A. Each LateUpdate runs CheckForCraft, then
 * CheckItemExist, which drops zero-count entries and hides their slots, then resets database
 * template counts from 0 to 1. MakeCraft spends ingredients and adds the result by recipe name, so
 * every craftName must also be an itemName in itemDatabase.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class CraftSystemNew : MonoBehaviour {

    public static CraftSystemNew instance;

    public GameObject[] slotText;

    public List<MyItems> myItems = new List<MyItems>();
    public List<CraftData> craftData = new List<CraftData>();
    public List<ItemDatabase> itemDatabase = new List<ItemDatabase>();
    public List<Button> craftButtonList = new List<Button>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Each recipe's button is found through a GameObject named exactly as its craftName.
        // CheckForCraft later looks buttons up by that same name, so the names must match and the
        // object must exist and be active at Awake.
        foreach (CraftData CD in craftData)
        {
            craftButtonList.Add(GameObject.Find(CD.craftName).GetComponent<Button>());
        }
    }

    void Start()
    {

        slotText = GameObject.FindGameObjectsWithTag("slotText");

        foreach (GameObject a in slotText)
        {
            // Slot text sits two levels below its slot object; that grandparent is the slot that
            // gets shown, renamed and hidden everywhere in this class.
            a.transform.parent.transform.parent.gameObject.SetActive(false);
        }
    }



    //envanter
    public void AddItemToInventory(string itemName)
    {
        // itemName must exist in itemDatabase; with no match convertedItem is null and reading its
        // name throws.
        ItemDatabase convertedItem = itemDatabase.Find(x => x.itemName == itemName);

        if (myItems.Count != 0)
        {
            MyItems sameItem = myItems.Find(c => c.itemName == convertedItem.itemName);



            if (sameItem != null)
            {
                if (myItems.Contains(sameItem))
                {
                    sameItem.itemCount++;
                }
            }
            else
            {
                // Every item after the first gets a new entry starting at 1, filled from the
                // database fields.
                MyItems a = new MyItems();
                a.itemName = convertedItem.itemName;
                a.itemIcon = convertedItem.itemIcon;
                a.itemID = convertedItem.itemID;
                a.itemCount = 1;
                myItems.Add(a);
            }


        }
        else
        {
            // The first entry is the database's own MyItems object, not a new one, so its
            // itemCount is shared with the template. LateUpdate sets that template back to 1 when
            // it reaches 0.
            myItems.Add(convertedItem.item);
        }


        // Slots are filled by list position, so myItems must never hold more entries than
        // slotText. Each slot is renamed to the item name plus A, the name CheckItemExist searches
        // for.
        for (int i = 0; i < myItems.Count; i++)
        {
            slotText[i].transform.parent.transform.parent.gameObject.SetActive(true);
            slotText[i].GetComponent<Text>().text = myItems[i].itemName + " x" + myItems[i].itemCount;
            slotText[i].transform.parent.transform.parent.gameObject.name = myItems[i].itemName + "A";

            slotText[i].transform.parent.transform.parent.GetComponent<SlotGroup>().GetItemType(myItems[i].itemName);
        }
        // Slots past the list, left over after an entry was removed, are hidden.
        for (int i = myItems.Count; i < slotText.Length; i++)
        {
            slotText[i].transform.parent.transform.parent.gameObject.SetActive(false);
        }


    }

    //Crafting
    public void CheckForCraft()
    {
        // Each recipe is checked on its own. A button is shown by setting its CanvasGroup to full
        // alpha, interactable and raycast-blocking, and hidden by the opposite settings.
        for (int i = 0; i < craftData.Count; i++)
        {
            ////Tekil Itemler

            if (craftData[i].craftStyle == CraftData.CraftStyle.Single)
            {
                // Only the first ID in craftNeedItem counts for Single recipes. An entry held at
                // count 0 matches neither branch, so the button keeps its last state until
                // CheckItemExist removes the entry. Errors such as an empty ID list or a missing
                // button are caught and leave the recipe unchanged.
                try
                {
                    var item = myItems.Find(x => x.itemID == craftData[i].craftNeedItem[0]);
                    if (item != null && item.itemCount > 0)
                    {
                        craftData[i].isCraftable = true;
                        var button = craftButtonList.Find(c => c.name == craftData[i].craftName);
                        button.GetComponent<CanvasGroup>().alpha = 1;
                        button.GetComponent<CanvasGroup>().interactable = true;
                        button.GetComponent<CanvasGroup>().blocksRaycasts = true;



                    }

                    if (myItems.Find(x => x.itemID == craftData[i].craftNeedItem[0]) == null)
                    {
                        craftData[i].isCraftable = false;
                        var button = craftButtonList.Find(c => c.name == craftData[i].craftName);
                        button.GetComponent<CanvasGroup>().alpha = 0;
                        button.GetComponent<CanvasGroup>().interactable = false;
                        button.GetComponent<CanvasGroup>().blocksRaycasts = false;
                    }
                }
                catch (Exception)
                {

                }
            }


            ///Çift Yapımlar

            if (craftData[i].craftStyle == CraftData.CraftStyle.Multiple)
            {
                // Multiple recipes use the first two IDs, and both must be held with a count above
                // 0.
                var item = myItems.Find(x => x.itemID == craftData[i].craftNeedItem[0]);
                var item2 = myItems.Find(x => x.itemID == craftData[i].craftNeedItem[1]);

 

                if (item != null && item2 != null && item.itemCount > 0 && item2.itemCount > 0)
                {

                    craftData[i].isCraftable = true;
                    var button = craftButtonList.Find(c => c.name == craftData[i].craftName);
                    button.GetComponent<CanvasGroup>().alpha = 1;
                    button.GetComponent<CanvasGroup>().interactable = true;
                    button.GetComponent<CanvasGroup>().blocksRaycasts = true;
                }

                // Hidden when either ingredient is absent.
                if (myItems.Find(x => x.itemID == craftData[i].craftNeedItem[0]) == null ||
                    myItems.Find(x => x.itemID == craftData[i].craftNeedItem[1]) == null)
                {
                    craftData[i].isCraftable = false;
                    var button = craftButtonList.Find(c => c.name == craftData[i].craftName);
                    button.GetComponent<CanvasGroup>().alpha = 0;
                    button.GetComponent<CanvasGroup>().interactable = false;
                    button.GetComponent<CanvasGroup>().blocksRaycasts = false;
                }
            }

            //Birey arasindan gereken
            if (craftData[i].craftStyle == CraftData.CraftStyle.Optional)
            {
                // Options are checked in order. Any held option shows the button; it is hidden only
                // when no option is in the list.
                for (int op = 0; op < craftData[i].craftNeedOptionalItem.Count; op++)
                {
                    // With an empty option list this loop never runs and the button keeps its
                    // state.
                    try
                    {
                        var item = myItems.Find(x => x.itemID == craftData[i].craftNeedOptionalItem[op]);
                        if (item != null && item.itemCount > 0)
                        {
                            
                            craftData[i].isCraftable = true;
                            var button = craftButtonList.Find(c => c.name == craftData[i].craftName);
                            button.GetComponent<CanvasGroup>().alpha = 1;
                            button.GetComponent<CanvasGroup>().interactable = true;
                            button.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            
                        }

                        if (craftData[i].craftNeedOptionalItem.TrueForAll(o => myItems.Find(x => x.itemID == o) == null))
                        {
                            craftData[i].isCraftable = false;
                            var button = craftButtonList.Find(c => c.name == craftData[i].craftName);
                            button.GetComponent<CanvasGroup>().alpha = 0;
                            button.GetComponent<CanvasGroup>().interactable = false;
                            button.GetComponent<CanvasGroup>().blocksRaycasts = false;
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }
    }

   

    /// <summary>
    /// Crafts one unit of the named recipe if CheckForCraft last marked it craftable. The path is
    /// chosen by the size of craftNeedItem, not by craftStyle. Two or more IDs use the first two,
    /// one ID uses only that one, and no IDs with options present uses the first held option. Each
    /// path takes one of every used ingredient and adds one result through AddItemToInventory.
    /// </summary>
    public void MakeCraft(string craftName)
    {


        for (int i = 0; i < craftData.Count; i++)
        {
            //Coklu malzemeler
          
            if (craftData[i].craftName == craftName && craftData[i].isCraftable == true)
            {

                if (craftData[i].craftNeedItem.Count > 1)
                {
                    var item = myItems.Find(x => x.itemID == craftData[i].craftNeedItem[0]);
                    var item2 = myItems.Find(x => x.itemID == craftData[i].craftNeedItem[1]);

                    // A missing ingredient leaves item or item2 null, and the resulting exception
                    // is caught, so nothing is spent or added.
                    try
                    {
                        if (item2.itemCount != 0 && item.itemCount != 0)
                        {
                            item2.itemCount--;
                            item.itemCount--;
                            AddItemToInventory(craftData[i].craftName);
                        }
                    }
                    catch
                    {

                    }

                }
                else if (craftData[i].craftNeedItem.Count == 1)
                {

                    //Tekil malzeme
                    var item = myItems.Find(x => x.itemID == craftData[i].craftNeedItem[0]);

                    if (item != null && item.itemCount != 0)
                    {
                        item.itemCount--;
                        AddItemToInventory(craftData[i].craftName);
                    }
                }




                //Opsiyonel Malzemeler

                if (craftData[i].craftNeedOptionalItem.Count > 0 && craftData[i].craftNeedItem.Count == 0)
                {

                    

                    print("OPSIYONEL: " + craftData[i].craftNeedOptionalItem.Count);

                    // Options are tried in list order and the break stops after the first held
                    // one. With options [3, 7] and only ID 7 held at 2, ID 7 drops to 1 and one
                    // result is added.
                    for (int op = 0; op < craftData[i].craftNeedOptionalItem.Count; op++)
                    {

                        var item = myItems.Find(x => x.itemID == craftData[i].craftNeedOptionalItem[op]);

                        if (item != null && item.itemCount != 0)
                        {
                            item.itemCount--;
                            AddItemToInventory(craftData[i].craftName);
                            break;
                        }

                    }
                }
            }
        }
    }

   
    /// <summary>
    /// Repeats MakeCraft's checks and spending, except that the optional path here spends an
    /// ingredient without adding the result.
    /// </summary>
    void CheckingCraft(string craftName)
    {

            for (int i = 0; i < craftData.Count; i++)
        {
            //Coklu malzemeler

            if (craftData[i].craftName == craftName && craftData[i].isCraftable == true)
            {

                if (craftData[i].craftNeedItem.Count > 1)
                {
                    var item = myItems.Find(x => x.itemID == craftData[i].craftNeedItem[0]);
                    var item2 = myItems.Find(x => x.itemID == craftData[i].craftNeedItem[1]);

                    try
                    {
                        if (item2.itemCount != 0 && item.itemCount != 0)
                        {
                            item2.itemCount--;
                            item.itemCount--;
                            AddItemToInventory(craftData[i].craftName);
                        }
                    }
                    catch
                    {

                    }

                }
                else if (craftData[i].craftNeedItem.Count == 1)
                {

                    //Tekil malzeme
                    var item = myItems.Find(x => x.itemID == craftData[i].craftNeedItem[0]);
                    if (item != null && item.itemCount != 0)
                    {
                        item.itemCount--;
                        AddItemToInventory(craftData[i].craftName);
                    }
                }




                //Opsiyonel Malzemeler

                if (craftData[i].craftNeedOptionalItem.Count > 0 && craftData[i].craftNeedItem.Count == 0)
                {



                    print("OPSIYONEL: " + craftData[i].craftNeedOptionalItem.Count);

                    for (int op = 0; op < craftData[i].craftNeedOptionalItem.Count; op++)
                    {

                        var item = myItems.Find(x => x.itemID == craftData[i].craftNeedOptionalItem[op]);

                        if (item != null && item.itemCount != 0)
                        {
                            item.itemCount--;
                            break;
                        }

                    }
                }

            }

        }
    }

    public void CheckItemExist()
    {
        // Iterates over a copy so entries can be removed inside the loop. The slot is found by its
        // item-name-plus-A name, renamed empty so that name no longer matches, and hidden.
        // GameObject.Find only returns active objects, so the slot must still be active.
        foreach (MyItems a in myItems.ToArray())
        {
            if (a.itemCount == 0)
            {
                var f = GameObject.Find(a.itemName +"A");
                print("%%%"+f.name+"%%%");
                f.name = "empty";
                f.SetActive(false);
               

                myItems.Remove(a);

                
            }
        }
            
        }

    [Serializable]
    
    public class CraftData
    {
        public string craftName;
        public int craftID;
        public int craftCount;
        public CraftStyle craftStyle;
        public bool isCraftable;
        public Sprite craftIcon;
        public Button craftButton;

        public List<int> craftNeedItem = new List<int>();
        public List<int> craftNeedOptionalItem = new List<int>();

        
        /// <summary>
        /// Syncs this recipe's own craftButton field from isCraftable, separate from
        /// craftButtonList. CraftData is a plain serializable class, so Unity does not call this
        /// method on its own.
        /// </summary>
        public void Update()
        {
            if (isCraftable)
            {
                craftButton.GetComponent<CanvasGroup>().alpha = 1;
                craftButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
                craftButton.GetComponent<CanvasGroup>().interactable = true;
            }else
            {
                craftButton.GetComponent<CanvasGroup>().alpha = 0;
                craftButton.GetComponent<CanvasGroup>().blocksRaycasts = false;
                craftButton.GetComponent<CanvasGroup>().interactable = false;
            }
        }

        /// <summary>
        /// Chooses which check CheckForCraft applies to a recipe; MakeCraft does not read it.
        /// </summary>
        public enum CraftStyle
        {
            Single,
            Multiple,
            Optional
        }
    }


    /// <summary>
    /// Order matters here. Buttons are updated before zero-count entries are removed, and templates
    /// are reset last, so a shared template emptied by crafting starts at 1 when it is next
    /// inserted.
    /// </summary>
    public void LateUpdate()
    {

        CheckForCraft();
        CheckItemExist();

        foreach (ItemDatabase item in itemDatabase.ToArray())
        {
            if (item.item.itemCount == 0) {
                item.item.itemCount = 1;
            }
        }

    }

        

    [Serializable]
    public class MyItems
    {

        public string itemName;
        public int itemID;
        public int itemCount;
        public Sprite itemIcon;
    }
    [Serializable]
    public class ItemDatabase
    {
        //For finding 
        public string itemName;
        public int itemID;
        public Sprite itemIcon;
        /// <summary>
        /// Template entry; when the inventory is empty it is inserted into myItems as is.
        /// </summary>
        public MyItems item;
    }


}
