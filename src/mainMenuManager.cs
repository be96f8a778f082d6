/// <summary>
/// The game mode chosen in the main menu: 0 is Survival, 1 is Creative.
/// </summary>
public class mainMenuManager {
	public static int _gameMode;
}
