/*
 * Lists save files as numbered buttons and loads the chosen one into the game scene; a Back button
 * returns to the main menu.
 */
using UnityEngine;
using System.IO;

public class LoadMapGUI : GUIScreen {

	private string[] saves;

	void Start() {
		// Saves are read once, so files added while this screen is open are not listed.
		this.saves = IOUtils.GetSaves();
	}
	
	void OnGUI() {
		Rect rect = new Rect(0, 0, Screen.width * 0.8f, Screen.height * 0.8f);
		rect.center = new Vector2(Screen.width, Screen.height) / 2;
		
		using(new AreaLayout(rect)) {
			using(new HorizontalLayout(0, 1)) {
				using(new VerticalLayout(1, 0)) {
					if(saves.Length > 0) {
						for(int i = 0; i < saves.Length; i++) {
							if(GUILayout.Button(string.Format("Map {0}", i+1))) {
								Load(saves[i]);
							}
						}
					}
					else {
						GUILayout.Label("Saves not found");
					}

					if(GUILayout.Button("Back")) {
						this.SetScreen<MainMenuGUI>();
					}
				}				
			}
		}
	}
	
	/// <summary>
	/// The save's file name becomes the world name, which Builder uses for saved positions. The map
	/// and block set survive the scene load, sunlight is computed and a RuntimeBuilder is added
	/// before the Game scene loads.
	/// </summary>
	private static void Load(string path) {
		byte[] data = File.ReadAllBytes(path);
		PauseGUI.worldName = Path.GetFileNameWithoutExtension(path);
		
		MapLoader.Import(data, path);
		
		BlockSet blockSet = BlockSet.instance;
		Map map = Map.instance;
		
		DontDestroyOnLoad(blockSet);
		DontDestroyOnLoad(map);
		
		MapLightComputer.ComputeSunLight(SunLightmap.instance, map);
		
		map.gameObject.AddComponent<RuntimeBuilder>();
		
		Application.LoadLevel("Game");
	}
}
