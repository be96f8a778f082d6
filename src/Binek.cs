/*
 * Runs a rideable mount. While binilmis is set, each frame feeds ControlFreak2 axes into the
 * CharacterMotor, pins the rider to the seat karaktersp, sets the Walk animator flag and turns the
 * mount from touch drags. bin links a rider through its Builder and disables animalsAI, and
 * binekin undoes both.
 */
using UnityEngine;
using ControlFreak2;

public class Binek : MonoBehaviour {

	private CharacterMotor movementMotor;

	public bool binilmis; 

	public Transform karaktersp;
	public GameObject karakter; 
	public GameObject karakterref;
	public GameObject body;

	private bool kapat;

	private Animator anim;
	private Axis axis = Axis.X_AND_Y;
	private float sensitivity = 2f;
	public float minimumY = -90f;
	public float maximumY = 90f;
	private Vector2 angles = Vector2.zero;
	float speed = 5f;

	void Start() {
		movementMotor = GetComponent<CharacterMotor>();
        this.angles = transform.eulerAngles;
        this.anim = GetComponent<Animator>();
	}

	 void Update() {
		if(!binilmis)
			return;

			// The input is built in local space with y zero, so TransformDirection makes forward
			// follow the way the mount faces.
			Vector3 CFInput = new Vector3(CF2Input.GetAxis("Horizontal"), 0f, CF2Input.GetAxis("Vertical"));

			movementMotor.inputMoveDirection = transform.TransformDirection(CFInput);
			// The rider is copied to the seat every frame, so karaktersp must be assigned while
			// mounted.
			karakter.transform.position = karaktersp.position;
			karakter.transform.rotation = karaktersp.rotation;

			// Any axis value counts, so moving left or backward also walks.
			if(CF2Input.GetAxis("Horizontal") != 0 || CF2Input.GetAxis("Vertical") != 0)
				anim.SetBool("Walk" , true);
			else
				anim.SetBool("Walk" , false);
				
			if(Input.GetKeyDown(KeyCode.U))
				binekin();

		// Movement above is already applied; only turning stops while PanelActivator.canMove is
		// false.
		if (!PanelActivator.canMove) {
			return;
		}
		// speed divides the touch delta, so at 50 turning is ten times slower than at 5.
		if (Builder._onFocus || okKontrol._onFocus) {
			speed = 50f;

		} else {
			speed = 5f;
		}

		float mouseX = 0, mouseY = 0;
		// Only touches in the right half of the viewport steer, and a right-half second touch
		// overrides the first. Example: delta (10, 4) at speed 5 gives mouseX 2 and mouseY -0.8,
		// and after sensitivity 2 angles changes by (-1.6, 4).
		if (Input.touchCount > 0) {

			Vector3 touchPos = Vector3.zero;
			Vector3 touchPos2 = Vector3.zero;


			touchPos = Camera.main.ScreenToViewportPoint (Input.touches [0].position);
			if (touchPos.x > 0.5f) {
				mouseX = Input.touches [0].deltaPosition.x / speed;
				mouseY = -Input.touches [0].deltaPosition.y / speed;
			}
			// With one touch, Input.touches[1] throws and the empty catch leaves the first touch's
			// values.
			try {
				touchPos2 = Camera.main.ScreenToViewportPoint (Input.touches [1].position);
				if (touchPos2.x > 0.5f) {
					mouseX = Input.touches [1].deltaPosition.x / speed;
					mouseY = -Input.touches [1].deltaPosition.y / speed;
				}
			} catch (System.Exception ex) {

			}

		}

        // Vertical drag drives pitch (angles.x), clamped to minimumY..maximumY; horizontal drag
        // drives yaw.
        Vector2 vector = new Vector2(mouseY, mouseX);
        this.angles += vector * this.sensitivity;
        this.angles.x = Mathf.Clamp(this.angles.x, this.minimumY, this.maximumY);

        if (this.axis == Axis.Y)
        {
            this.angles.x = transform.localEulerAngles.x;
        }
        if (this.axis == Axis.X)
        {
            this.angles.y = transform.localEulerAngles.y;
        }
        Quaternion targetRotation = Quaternion.Euler(this.angles);
        // A factor of 25 * deltaTime closes about 0.42 of the remaining angle per frame at 60 fps.
        transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRotation, 25f * Time.deltaTime);


	}

	/// <summary>
	/// obj must carry a Builder, and this object must carry animalsAI.
	/// </summary>
	public void bin(GameObject obj){
		this.karakter = obj;
		karakter.GetComponent<Builder>().binek = true;
		karakter.GetComponent<Builder>().binekObj = gameObject;
		karakter.transform.position = karaktersp.position;
		karakter.transform.rotation = karaktersp.rotation;
		binilmis = true;
		GetComponent<animalsAI>().enabled =false;
	}

	public void binekin(){
		GetComponent<animalsAI>().enabled =true;
		karakter.GetComponent<Builder>().binek = false;
		karakter.GetComponent<Builder>().binekObj = null;
		karakter = null;
		binilmis = false;
	}
}
