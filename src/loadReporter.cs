/*
 * Picks a loading message from the slider band: [0,0.3) world, [0.3,0.5) humans, [0.5,0.6)
 * animals, [0.6,0.7) dragons, [0.7,0.8) chests.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadReporter : MonoBehaviour {
    public Slider _sld;
    UnityEngine.UI.Text yazi;

	void Start () {
        yazi = GetComponent<UnityEngine.UI.Text>();
	}
	
	// Update is called once per frame
	void Update () {
		if(_sld.value >= 0 && _sld.value < 0.3)
        {
            yazi.text = "Generating    World...";
        }else if(_sld.value >= 0.3 && _sld.value < 0.5)
        {
            yazi.text = "Creating   Human   Characters...";
        }
        else if (_sld.value >= 0.5 && _sld.value < 0.6)
        {
            yazi.text = "Creating   Animal   Characters...";
        }
        else if (_sld.value >= 0.6 && _sld.value < 0.7)
        {
            yazi.text = "Creating   Dragons...";
        }
        else if (_sld.value >= 0.7 && _sld.value < 0.8)
        {
            yazi.text = "Creating   Chest...";
        }
        else
        {
            // Reached for values of 0.8 and above, and also for negative values.
            yazi.text = "Almost   Done!!!...";
        }
	}
}
