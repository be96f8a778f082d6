using UnityEngine;

/// <summary>
/// The inventory item whose use button is held, or null.
/// </summary>
public class UseButtonBridge {
	public static GameObject _obj;
}
