/*
 * Maps a quality choice to a Unity quality level: 1 Simple, 2 Good, 3 Fantastic.
 */
using UnityEngine;

public class qualityManager : MonoBehaviour {
	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void SetQualityLevel(int id)
    {
        // Id 0 or any value above 3 takes the default branch and falls back to Simple.
        switch (id)
        {
            case 1:
                QualitySettings.currentLevel = QualityLevel.Simple;
                return;
            case 2:
                QualitySettings.currentLevel = QualityLevel.Good;
                return;
            case 3:
                QualitySettings.currentLevel = QualityLevel.Fantastic;
                return;
            default:
                QualitySettings.currentLevel = QualityLevel.Simple;
                return;
        }
    }
}
