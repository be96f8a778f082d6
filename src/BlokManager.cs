/// <summary>
/// sira is the selected block slot; 0 means no block slot is selected.
/// </summary>
public class BlokManager {
	public static int sira;
}
