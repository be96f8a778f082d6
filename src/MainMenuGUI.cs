/*
 * Draws a centred menu at 80% of the screen with buttons that open the map generator scene, switch
 * to the load screen or quit.
 */
using UnityEngine;

public class MainMenuGUI : GUIScreen {
	void OnGUI() {
		Rect rect = new Rect(0, 0, Screen.width * 0.8f, Screen.height * 0.8f);
		rect.center = new Vector2(Screen.width, Screen.height) / 2;
		
		using(new AreaLayout(rect)) {
			using(new HorizontalLayout(0, 1)) {
				using(new VerticalLayout(1, 0)) {
					if(GUILayout.Button("Map Generator")) {
						Application.LoadLevel("Map Generator");
					}
					if(GUILayout.Button("Load Map")) {
						this.SetScreen<LoadMapGUI>();
					}
					if(GUILayout.Button("Quit")) {
						Application.Quit();
					}
				}				
			}
		}
	}
}
