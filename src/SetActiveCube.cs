/*
 * Shows one weapon model by name in both the first-person and third-person hierarchies, turning
 * its mesh renderer on and every other renderer off. Start collects both hierarchies and selects
 * id 300.
 */
using UnityEngine;
 
 public class SetActiveCube : MonoBehaviour
 {
     public Transform[] _cubes;
     public Transform[] tpsCubes;
     public GameObject fpsParent;
     public GameObject tpsParent;
 
     void Start()
     {
         // GetComponentsInChildren includes the parent's own Transform, so the parent is also
         // checked and hidden unless its name matches.
         _cubes = fpsParent.GetComponentsInChildren<Transform>();
         tpsCubes = tpsParent.GetComponentsInChildren<Transform>();
         SetCube(300);
     }
 
     void Update()
     {
 
     }
 
     public void SetCube(int id)
     {
         // Children are matched by name, so a child named "300" is the one shown for SetCube(300).
         var weaponId = id.ToString();
         Debug.Log(weaponId);
         foreach (var weapon in _cubes)
         {
             if (weapon.name == weaponId)
             {
 
                 // Transforms without a MeshRenderer throw here, and the empty catch lets the loop
                 // move on to the next child.
                 try
                 {
                     weapon.GetComponent<MeshRenderer>().enabled = true;
                 }
                 catch (System.Exception)
                 {
                 }
             }
             else
             {
                 try
                 {
                     weapon.GetComponent<MeshRenderer>().enabled = false;
                 }
                 catch (System.Exception)
                 {
                 }
 
             }
         }
 
         foreach (var weapon in tpsCubes)
         {
             if (weapon.name == weaponId)
             {
 
                 try
                 {
                     weapon.GetComponent<MeshRenderer>().enabled = true;
                 }
                 catch (System.Exception)
                 {
                 }
             }
             else
             {
                 try
                 {
                     weapon.GetComponent<MeshRenderer>().enabled = false;
                 }
                 catch (System.Exception)
                 {
                 }
 
             }
         }
     }
 }
