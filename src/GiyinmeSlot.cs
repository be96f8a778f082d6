/*
 * Each frame, copies the item name of this slot's first child into isim, or clears it when the
 * slot has no children.
 */
using UnityEngine;
 
 public class GiyinmeSlot : MonoBehaviour
 {
     public string isim;
     void Start()
     {
     }
 
     void Update()
     {
         if (transform.childCount > 0)
         {
             isim = transform.GetChild(0).gameObject.GetComponent<ItemOnObject>().item.itemName;
         }
         else
         {
             isim = "";
         }
     }
 }
