/*
 * Bobs the camera up and down while the grounded player moves. A timer advanced 0.18 per frame and
 * wrapped at 2π feeds a sine with amplitude 0.2, scaled by the summed input clamped to 1, around a
 * local height of 2.
 */
using UnityEngine;
using ControlFreak2;

public class Headbob : MonoBehaviour {

public CharacterMotor movementMotor;

float timer = 0.0f;
float bobbingSpeed = 0.18f;
float bobbingAmount = 0.2f;
float midpoint = 2.0f;

	void Update () {
	
		// In the air the last height is kept.
		if (movementMotor.IsGrounded () == false) {
			return;
		}


		float waveslice = 0.0f;
		float horizontal = CF2Input.GetAxis ("Horizontal");
		float vertical = CF2Input.GetAxis ("Vertical");
		Vector3 _camPos = transform.localPosition;

		if (Mathf.Abs (horizontal) == 0 && Mathf.Abs (vertical) == 0) {
			timer = 0;

		} else {

					// The sine is taken before the step, so the first moving frame reads sin(0) =
					// 0 and stays at the midpoint.
					waveslice = Mathf.Sin (timer);
					timer = timer + bobbingSpeed;
			if (timer > Mathf.PI * 2) {
							timer = timer - (Mathf.PI * 2);
					}
			

		}

		if (waveslice != 0) {
			float translateChange = waveslice * bobbingAmount;
			float totalAxes = Mathf.Abs(horizontal) + Mathf.Abs (vertical);
			totalAxes = Mathf.Clamp(totalAxes,0.0f,1.0f);
			translateChange = totalAxes * translateChange;
			_camPos.y = midpoint + translateChange;
			

		}else{
			_camPos.y = midpoint;
		
		}
		
		transform.localPosition = _camPos;
	}

}
