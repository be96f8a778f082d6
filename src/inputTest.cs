/*
 * While a touch is down, writes how far the first touch moved since the last frame into this
 * object's Text.
 */
using UnityEngine;

public class inputTest : MonoBehaviour {
    UnityEngine.UI.Text gosterge;
	void Start () {
        gosterge = GetComponent<UnityEngine.UI.Text>();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0)
        {
            gosterge.text = Input.touches[0].deltaPosition.magnitude.ToString();
        }
    }

}
