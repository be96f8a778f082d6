/*
 * Drives the main menu camera. Each frame it forces timeScale to 1 and opens panels from P or from
 * Fire1 rays that hit objects named Play, settings or credit. Each choice sets an animator bool
 * and opens an EMOpenCloseMotion panel, and Geri clears the bools.
 */
using UnityEngine;
using ControlFreak2;

public class kameraControl : MonoBehaviour {
	public GameObject _newWord;
	public GameObject _createWorld;
	public GameObject _settings;
	public GameObject _credits;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // This undoes any pause set elsewhere for as long as this component updates.
        Time.timeScale = 1;

        // The P shortcut skips the Records check and always opens _newWord.
        if (CF2Input.GetKeyDown (KeyCode.P)) {
			GetComponent<Animator>().SetBool("play" , true);
			_newWord.GetComponent<EMOpenCloseMotion>().Open(true);
		}

		if (CF2Input.GetButtonDown ("Fire1")) 
		{ 
			RaycastHit hit;
			Ray ray = this.GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast (ray, out hit)) {
				if(hit.collider.name == "Play")
				{
					GetComponent<Animator>().SetBool("play" , true);
					// A saved Records key opens the new-world panel; otherwise the world creation
					// panel opens.
					if (PlayerPrefs.HasKey("Records")) {
						_newWord.GetComponent<EMOpenCloseMotion>().Open(true);
					} else {
						_createWorld.GetComponent<EMOpenCloseMotion>().Open(true);
					}
				}
				if(hit.collider.name == "settings")
				{
					GetComponent<Animator>().SetBool("settings" , true);
					_settings.GetComponent<EMOpenCloseMotion>().Open(true);
				}
				if(hit.collider.name == "credit")
				{
					GetComponent<Animator>().SetBool("credit" , true);
					_credits.GetComponent<EMOpenCloseMotion>().Open(true);
				}
			}
		}
	}
	/// <summary>
	/// Geri clears only the animator flags and closes no panel.
	/// </summary>
	public void Geri()
	{
		GetComponent<Animator>().SetBool("play" , false);
		GetComponent<Animator>().SetBool("settings" , false);
		GetComponent<Animator>().SetBool("credit" , false);
	}
}
