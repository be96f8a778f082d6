/*
 * Drives the walk animation from the movement axes and switches each frame between the
 * first-person and third-person cameras, following tps, which Mod_Degistir toggles. anaKamera
 * tracks whichever camera is enabled.
 */
using UnityEngine;
 using ControlFreak2;
 using UnityEngine.UI;
 public class TPSModu : MonoBehaviour
 {
     public Camera tpsKamera;
     public Camera fpsKamera;
     public Camera anaKamera;
     public bool tps;
     public Animator anim;
     void Awake()
     {
         // Gives anaKamera a value before the first Update picks the active camera.
         anaKamera = fpsKamera;
     }
 
 
     void Start()
     {
     }
 
     void Update()
     {
         float h = CF2Input.GetAxis("Horizontal");
         float v = CF2Input.GetAxis("Vertical");
         // Any nonzero input on either axis counts as walking, with no dead zone.
         if (Mathf.Abs(h) > 0 || Mathf.Abs(v) > 0)
         {
             anim.SetBool("Walk", true);
         }
         else
         {
             anim.SetBool("Walk", false);
         }
         if (tps)
         {
             tpsKamera.enabled = true;
             fpsKamera.enabled = false;
             anaKamera = tpsKamera;
         }
         else
         {
             tpsKamera.enabled = false;
             fpsKamera.enabled = true;
             anaKamera = fpsKamera;
         }
     }
 
     public void Atak()
     {
         anim.SetTrigger("Atak");
     }
     public void Mod_Degistir()
     {
         tps = !tps;
     }
 }
