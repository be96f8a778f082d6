/*
 * Menu handler that, given a non-empty world name, shows the loading panel and builds terrain,
 * plants and trees into Map.instance. It then keeps BlockSet and Map alive across the scene load
 * and opens the Game scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldManager : MonoBehaviour {

	public InputField worldName;
	public Text warningText;
	public bool fadeOut;

	public FlatMapGenerator island;
	public GameObject loadingPanel;

	void Start(){
	
	}

	public void CreateWorld() {

				if (worldName.text != string.Empty) {

						loadingPanel.SetActive (true);

						island.GenerateTerrain (Map.instance);
						island.GeneratePlants (Map.instance);
						island.GenerateTrees (Map.instance);

						DontDestroyOnLoad (BlockSet.instance.gameObject);
						DontDestroyOnLoad (Map.instance.gameObject);

						PauseGUI.worldName = worldName.text;
						Application.LoadLevel ("Game");

				} else {

						warningText.GetComponent<CanvasGroup> ().alpha = 1;
						warningText.text = "World Name Cannot Be Empty!";
						fadeOut = true;
				}
		}


		void Update(){

			if (fadeOut) {

				// The warning fades at 0.5 alpha per second, so starting from 1 it is gone after
				// about two seconds.
				warningText.GetComponent<CanvasGroup> ().alpha -= Time.deltaTime * 0.5f;

				if (warningText.GetComponent<CanvasGroup> ().alpha <= 0) {
					
					fadeOut = false;
				}

			}
		}

}
