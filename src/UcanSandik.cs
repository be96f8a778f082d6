/*
 * Moves the object toward nokta at 2 units per second, then disables itself within 0.2 units so
 * Update stops running.
 */
using UnityEngine;

public class UcanSandik : MonoBehaviour {

	public Vector3 nokta;
	public GameObject parasut;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		float _distanceSandik = Vector3.Distance (transform.position, nokta);
		
		if (_distanceSandik > 0.2f) {
			transform.position = Vector3.MoveTowards (transform.position, nokta, 2f * Time.deltaTime);
			
			
		} else {
			enabled = false;
		}
		
	}


}
