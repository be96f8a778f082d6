/*
 * Activates the effect object at index id; nothing here deactivates it.
 */
using UnityEngine;

public class setEffecs : MonoBehaviour {
    public GameObject[] _effect;
	// Use this for initialization
	void Start () {
	
	}
	
    void ActiveEffect(int id)
    {
        _effect[id].SetActive(true);
    }
}
