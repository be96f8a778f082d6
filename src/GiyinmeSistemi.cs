/*
 * Each frame, hides every item and then re-enables the items whose name matches the item held in
 * any equipment slot, so only equipped items stay visible.
 */
using UnityEngine;

 public class GiyinmeSistemi : MonoBehaviour
 {
     public GameObject[] itemlar;
     public GameObject[] slotlar;
     void Start()
     {
     }
 
     void Update()
     {
         var itemlarSayisi = itemlar.Length;
         var slotlarSayisi = slotlar.Length;
         for (int i = 0; i < itemlarSayisi; i++)
         {
             itemlar[i].SetActive(false);
         }
         for (int i = 0; i < itemlarSayisi; i++)
         {
             for (int j = 0; j < slotlarSayisi; j++)
             {
                 // Each slot's isim is empty when that slot holds nothing, so empty slots match no
                 // named item.
                 if (itemlar[i].name == slotlar[j].GetComponent<GiyinmeSlot>().isim)
                 {
                     itemlar[i].SetActive(true);
                 }
 
             }
         }
     }
}
