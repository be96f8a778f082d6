/*
 * Keeps camera speed and walk speed in an ES2 settings file. Start loads both into the sliders
 * when the camera key exists, and otherwise stores the sliders' current values as defaults.
 * SaveSettings writes the slider values back.
 */
using UnityEngine;
using UnityEngine.UI;

public class settingsManager : MonoBehaviour {
    public Slider _camSpeedSlider;
    public Slider _walkSpeedSlider;
    float _camSpeed = 5;
    float _walkSpeed = 1;
    // Use this for initialization
    void Start () {
        // Only the camera key is checked, and the walk key is then loaded as if present alongside
        // it.
        if (ES2.Exists("settings.txt?tag=_camSpeed"))
        {
            _camSpeed = ES2.Load<float>("settings.txt?tag=_camSpeed");
            _walkSpeed = ES2.Load<float>("settings.txt?tag=_walkSpeed");
            _camSpeedSlider.value = _camSpeed;
            _walkSpeedSlider.value = _walkSpeed;
        }
        else
        {
            _camSpeed = _camSpeedSlider.value;
            _walkSpeed = _walkSpeedSlider.value;
            ES2.Save(_camSpeed, "settings.txt?tag=_camSpeed");
            ES2.Save(_walkSpeed, "settings.txt?tag=_walkSpeed");
        }
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void SaveSettings()
    {
        _camSpeed = _camSpeedSlider.value;
        _walkSpeed = _walkSpeedSlider.value;
        ES2.Save(_camSpeed, "settings.txt?tag=_camSpeed");
        ES2.Save(_walkSpeed, "settings.txt?tag=_walkSpeed");
    }
}
