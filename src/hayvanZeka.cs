/*
 * Moves a creature with a CharacterController. While grounded and 1 to 10 units from the player it
 * walks forward at speed 1, jumping when a physics ray 0.8 units ahead hits anything not named
 * "Target" and not tagged "agac"; otherwise it stands still. Gravity of 20 is applied every frame.
 * CanDus takes one of its 3 health points and shows the count above labelTransform; at 0 it tips
 * over, drops the "Et" resource and is destroyed 2 seconds later.
 */
using UnityEngine;

public class hayvanZeka : MonoBehaviour {
 Transform oyuncu;

	CharacterController karakter;
	private Vector3 moveDirection = Vector3.zero;
	private float gravity = 20.0F;
	private float speed = 1f;
	private float jumpSpeed = 8.0F;
  bool jump;
  public Transform labelTransform;
  public GUISkin mySkin;
  
  int zombiCan =3;
  bool canGoster;
  bool oldu;
  Animator anim;
  bool sesCal=true;
  
  bool canver=true;
  
	public AudioClip ses;
		// Use this for initialization
	void Start () {
    transform.eulerAngles=new Vector3(0,Random.Range(0,360),0);
	oyuncu=GameObject.FindWithTag("Player").transform;
	
	karakter = gameObject.GetComponent<CharacterController>();
	anim=GetComponent<Animator>();
	}
	
	void OnGUI(){
		GUI.skin = mySkin;
		if(canGoster){
		// GUI space has its origin at the top left while screen points start at the bottom left,
		// hence Screen.height - screenPos.y.
		Vector2 screenPos = Camera.main.WorldToScreenPoint(labelTransform.position);
   GUI.Box(new Rect (screenPos.x,Screen.height - screenPos.y , 80, 30), zombiCan + "/" + 10);
  
  }
  }
  void CanDus(){
  
  zombiCan--;
  canGoster=true;
  if(zombiCan < 1){
    anim.Play("otlanma");
  karakter.height=0.3f;
  karakter.radius=0.1f;
  // Disabling the script stops Update and OnGUI, so the body stops moving and the label disappears
  // until the delayed Destroy runs.
  this.enabled=false;
  zombiCan=0;
  
  oldu=true;
Destroy(gameObject,2f);
transform.localEulerAngles=new Vector3(0,0,-90);
Instantiate(Resources.Load("Et"),transform.position,Quaternion.identity);
}
  }
	
	void Update() {
	
	if(transform.position.y < -30){
			Destroy(this.gameObject);
			}
	// Only grounded frames set moveDirection, so in the air the last horizontal motion carries on
	// while gravity builds up.
	if (karakter.isGrounded){
	
	float mesafe = Vector3.Distance(oyuncu.position,transform.position);
	if(mesafe < 10 && mesafe > 1)
	{
		moveDirection = Vector3.forward;
		moveDirection = transform.TransformDirection(moveDirection);
		moveDirection *= speed;
		// At 1 health or less the walk animation and the cry are skipped.
		if(zombiCan > 1){
			if(sesCal && !GetComponent<AudioSource>().isPlaying){
				GetComponent<AudioSource>().PlayOneShot(ses);
				sesCal=false;
				}
			anim.Play("yurume");
			}
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		RaycastHit hit;
		if (Physics.Raycast (transform.position, fwd, out hit, 0.8f)){
			if (hit.collider.gameObject.name != "Target" && hit.collider.gameObject.tag != "agac"){
					jump = true;
				}
		}
if (jump){
				
			moveDirection.y = jumpSpeed;
			jump=false;
				}
	}else{
		moveDirection=Vector3.zero;
		if(zombiCan > 1){
		sesCal=true;
		anim.Play("otlanma");
		}
		}
	}
		
	
		// Apply gravity
		moveDirection.y -= gravity * Time.deltaTime;
		
		// Move the controller
		karakter.Move(moveDirection * Time.deltaTime);
	}
	
}
