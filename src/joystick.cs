/*
 * Turns this object from touch drags. MouseX yaws by the horizontal delta and MouseY pitches by
 * the vertical delta, both scaled by hiz and frame time.
 */
using UnityEngine;

public class joystick : MonoBehaviour {
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}

	public RotationAxes axes=RotationAxes.MouseXAndY;
	public int hiz;
	float rotationY = 0F;
	public float minimumX = -360F;
	public float maximumX = 360F;
	public float minimumY = -60F;
	public float maximumY = 60F;

	void Update ()
	{
		if(Input.touchCount > 0){

			for (int i=0; i<Input.touchCount; ++i) {

				Touch touch = Input.GetTouch (i);

				if (touch.phase == TouchPhase.Moved) {

					if (axes == RotationAxes.MouseX)
					{
						transform.Rotate(0, touch.deltaPosition.x * Time.deltaTime * hiz, 0);
					}
					else if (axes == RotationAxes.MouseY)
					{
						// Pitch accumulates here and is clamped between minimumY and maximumY,
						// then applied with its sign flipped, keeping the current yaw.
						rotationY += touch.deltaPosition.y *  Time.deltaTime * hiz;
						
						rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
						
						transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
					}

				}

			}
		}
	}
}
