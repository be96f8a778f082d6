using UnityEngine;

/// <summary>
/// Reads the voxel map at the character: in water when its cell is Water, drowning when the cell one
/// unit above is Water too.
/// </summary>
public class CharacterMotorSwimming : MonoBehaviour {

	public bool IsInWater() {
		return Su(transform.position);
	}

	public bool IsBogulma() {
		return IsInWater() && Su(transform.position + Vector3.up);
	}

	static bool Su(Vector3 p) {
		Block blok = Map.instance.GetBlock(new Vector3i(Mathf.FloorToInt(p.x), Mathf.FloorToInt(p.y), Mathf.FloorToInt(p.z))).block;
		return blok != null && blok.name == "Water";
	}
}
