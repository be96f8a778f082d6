using UnityEngine;

/// <summary>
/// Floating damage number; karakter is the character that dealt the hit.
/// </summary>
public class HasarCanvas : MonoBehaviour {
	public GameObject karakter;
}
