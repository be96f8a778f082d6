using UnityEngine;

/// <summary>
/// On the main camera. Builder sets the statics when TNT goes off: the camera shakes around its rest
/// point for seconds, harder the nearer the blast, and the player takes the blast damage once.
/// </summary>
public class CameraShake : MonoBehaviour {
	public static float _mesafe;
	public static bool started;
	public static float seconds;
	public static bool _canDus;

	// Blasts from this distance on neither shake nor hurt.
	const float Menzil = 8;
	const float Siddet = 0.3f;
	Vector3 _restPos;
	float _sure;

	void Start () {
		_restPos = transform.localPosition;
	}

	void Update () {
		// 1 at the blast, falling to 0 at Menzil.
		float guc = Mathf.Clamp(1 - _mesafe / Menzil, 0, 1);
		if (_canDus) {
			_canDus = false;
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player && guc > 0) {
				player.SendMessage("Patlama", 100 * guc, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (started) {
			_sure += Time.deltaTime;
			if (_sure < seconds) {
				transform.localPosition = _restPos + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * Siddet * guc;
			} else {
				transform.localPosition = _restPos;
				started = false;
				_sure = 0;
			}
		}
	}
}
