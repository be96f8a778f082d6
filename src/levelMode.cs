using UnityEngine;

public class levelMode : MonoBehaviour {
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Id 0 shows "Survival"; every other id shows "Creative", the same split levelReporter uses
    /// for the game mode.
    /// </summary>
    public void SetLabel(int id)
    {
        if (id == 0)
        {
            GetComponent<UnityEngine.UI.Text>().text = "Survival";
        }
        else
        {
            GetComponent<UnityEngine.UI.Text>().text = "Creative";
        }
    }
}
