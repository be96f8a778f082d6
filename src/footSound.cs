/*
 * Plays footstep clips while forward input is positive and the player is grounded, alternating
 * between the first two clips; backward movement makes no sound.
 */
using UnityEngine;
using System.Collections;
using ControlFreak2;

public class footSound : MonoBehaviour {

CharacterMotor movementMotor;
public AudioClip[] ground;
bool sira = false;
int kuyruk;
float sure = 0.45f;
bool step = true;


	// Use this for initialization
	void Start () {
		movementMotor = GetComponent<CharacterMotor> ();
	
	}
	
	// Update is called once per frame

	void Update()
	{

		if (CF2Input.GetAxisRaw ("Vertical") > 0) {
			if (step) {
				if (movementMotor.IsGrounded ()) {
					StartCoroutine (Walk ());
				}
			}

		}
	}

	/// <summary>
	/// step stays false until the clip has finished, so steps never overlap; the first call plays
	/// ground[1].
	/// </summary>
	IEnumerator Walk()
	{

		sira = !sira;
		if (sira) {
			kuyruk = 1;
		} else {
			kuyruk = 0;
		}
		step = false;
		GetComponent<AudioSource> ().clip = ground [kuyruk];
		GetComponent<AudioSource> ().volume = 1;

		GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds(ground[kuyruk].length);
		step = true;

	}
}
