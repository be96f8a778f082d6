/// <summary>
/// canMove is false while an open panel blocks building and looking around.
/// </summary>
public class PanelActivator {
	public static bool canMove = true;
}
