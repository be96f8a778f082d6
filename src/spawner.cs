using UnityEngine;

/// <summary>
/// Spawns world-specific objects at start, then two more entries after 5 s, chosen by world name.
/// </summary>
public class spawner : MonoBehaviour {
    public GameObject[] spawns;
    string _levelName;
    // Use this for initialization
    void Start () {
        // _levelName is set in the same Start call, long before the 5 s call fires.
        Invoke("Spawner", 5);
        _levelName = PauseGUI.worldName;
        // Indices 10 to 13 are once-only start objects. PlaneCrash gets none, and unlisted worlds
        // get nothing at all. The names are the ones loadEngin gives its worlds.
        switch (_levelName)
        {
            case "Skull":
                Instantiate(spawns[11]);
                break;
            case "Ship":
                Instantiate(spawns[10]);
                break;
            case "Arena":
                Instantiate(spawns[12]);
                break;
            case "Town":
                Instantiate(spawns[13]);
                break;
            case "PlaneCrash":
                break;
            
        }

	}
	
	// Update is called once per frame
	void Update () {
	}
    void Spawner()
    {
        switch (_levelName)
        {
            case "Skull":
                Instantiate(spawns[0]);
                Instantiate(spawns[1]);
                break;
            case "Ship":
                Instantiate(spawns[2]);
                Instantiate(spawns[3]);
                break;
            case "Arena":
                Instantiate(spawns[4]);
                Instantiate(spawns[5]);
                break;
            case "Town":
                Instantiate(spawns[6]);
                Instantiate(spawns[7]);
                break;
            case "PlaneCrash":
                Instantiate(spawns[8]);
                Instantiate(spawns[9]);
                break;
        }
    }

}
