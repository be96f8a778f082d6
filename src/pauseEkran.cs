/*
 * Opens the pause menu's open-close motion when Escape is pressed this frame, read through
 * ControlFreak2 input.
 */
using UnityEngine;
using ControlFreak2;
public class pauseEkran : MonoBehaviour {
    public GameObject menu;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (CF2Input.GetKeyDown(KeyCode.Escape))
        {
            menu.GetComponent<EMOpenCloseMotion>().Open(true);
        }
	}

    void Rek()
    {
    }

}
