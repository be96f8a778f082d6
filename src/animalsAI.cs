/*
 * Moves one animal each frame by its AI level and its distance to the player. Past 40 units on the
 * ground it switches its Animator and CharacterMotor off and skips the rest. Yabani animals wander
 * in random states beyond 8 units and run forward within them; evcil ones stand beyond 3 units and
 * creep forward within them. Can applies one hit and, at low health, drops _et and destroys the
 * animal.
 */
using UnityEngine;
using System.Collections;

public class animalsAI : MonoBehaviour {
	
	CharacterMotor movementMotor;
	Transform oyuncu;
	Animator anim;
	
	public Transform rayPoint;
	public AudioClip ses;
	public enum AILevel{evcil,yabani,saldirgan};
	public AILevel AI = AILevel.evcil;
	Transform player;
	float mesafe;
	int AIState;
	public Transform _et;
	float AITime=3;
	float _enerji=1f;
	public float _can=10;
	public float _soundTime;
	CharacterMotorSwimming swimmingMotor;
	public Renderer[] _renders;
	bool sesCal=true;
	GorevSistemi gs;
	// Use this for initialization
	void Awake(){
	movementMotor = GetComponent<CharacterMotor>();
	player =GameObject.FindWithTag("Player").transform;
	swimmingMotor = GetComponent<CharacterMotorSwimming>();
	
	}
	void Start () {
		gs=FindObjectOfType<GorevSistemi>();
		transform.eulerAngles=new Vector3(0,Random.Range(0,360),0);
	oyuncu=GameObject.FindWithTag("Player").transform;
	anim = GetComponent<Animator>();

	}
	
	// Update is called once per frame
	void Update () {
		mesafe = Vector3.Distance(transform.position,player.position);
		// The grounded check keeps a far animal from freezing in mid-air; the Animator and motor
		// come back on the first frame it is within 40 units or airborne again.
		if(mesafe > 40 && movementMotor.IsGrounded()){
			anim.enabled=false;
			movementMotor.enabled=false;
			return;
			}else if(!anim.enabled){
				anim.enabled=true;
				movementMotor.enabled=true;
			}
		if(swimmingMotor.IsInWater()){
			Destroy(gameObject,1);
			}
		if(transform.position.y<0){
			Destroy(this.gameObject);
			}
		if(AI == AILevel.yabani){
			if(mesafe > 8){
				AITime-=Time.deltaTime;
				if(AITime <= 0){
					// The int overload of Random.Range returns 0 to 3, so one roll in four walks
					// (case 1) and the rest graze through case 0 or default; state 7 is only set
					// by Can.
					AIState=Random.Range(0,4);
					AITime=3f;
					}
				
				switch (AIState)
				{
				case 0:
					anim.Play("otlanma");
					movementMotor.inputMoveDirection=Vector3.zero;
					break;
				case 1:
					if(movementMotor.IsGrounded()){
					transform.eulerAngles=new Vector3(0,transform.eulerAngles.y+0.1f,0);
					anim.Play("yurume");
					Vector3 directionVector = new Vector3 (0, 0, 0.5f);
					directionVector = Vector3.ClampMagnitude (directionVector, 1);
					movementMotor.inputMoveDirection = transform.TransformDirection(directionVector);
					Vector3 fwd = transform.TransformDirection (Vector3.forward);
					Ray ray = new Ray(rayPoint.position,fwd);
					Vector3i hitBlock,hitBlock2;
					// Casts a ray 0.5 units forward through the block map and, when it hits, looks
					// up the block at hitBlock.
					bool YolaCikti = MapRayIntersection.Raycast(Map.instance,ray,0.5f,out hitBlock,out hitBlock2);
					if(YolaCikti){
						Block blok = Map.instance.GetBlock(hitBlock).block;
						if(blok.IsSolid()){
							// Any solid block turns the animal 45 degrees, but only Grass, Dirt
							// and Sand also make it jump; other solid blocks just turn it.
							if(blok.name=="Grass" || blok.name=="Dirt"||blok.name=="Sand"){
								movementMotor.inputJump=true;
							}
							transform.eulerAngles=new Vector3(0,transform.eulerAngles.y+45f,0);
						}
					}else{
						movementMotor.inputJump=false;
					}
					}
					break;
				case 7:
					if(!GetComponent<AudioSource>().isPlaying){
					GetComponent<AudioSource>().PlayOneShot(ses);
					sesCal=false;
					}
					
					if(movementMotor.IsGrounded()){
					// State 7 jumps on every grounded frame and walks at full input, since (0,0,3)
					// is clamped to length 1.
					movementMotor.inputJump=true;
					transform.eulerAngles=new Vector3(0,transform.eulerAngles.y+1f,0);
					anim.Play("yurume");
					Vector3 directionVector = new Vector3 (0, 0, 3);
					directionVector = Vector3.ClampMagnitude (directionVector, 1);
					movementMotor.inputMoveDirection = transform.TransformDirection(directionVector);
					Vector3 fwd = transform.TransformDirection (Vector3.forward);
					Ray ray = new Ray(rayPoint.position,fwd);
					Vector3i hitBlock,hitBlock2;
					bool YolaCikti = MapRayIntersection.Raycast(Map.instance,ray,0.5f,out hitBlock,out hitBlock2);
					if(YolaCikti){
						Block blok = Map.instance.GetBlock(hitBlock).block;
						if(blok.IsSolid()){
							if(blok.name=="Grass" || blok.name=="Dirt"||blok.name=="Sand"){
								movementMotor.inputJump=true;
							}
							transform.eulerAngles=new Vector3(0,transform.eulerAngles.y+45f,0);
						}	
					}else{
						movementMotor.inputJump=false;
					}
				
					}
					break;
				default:
					anim.Play("otlanma");
					movementMotor.inputMoveDirection=Vector3.zero;
					break;
				}
			if(_soundTime > 0){
				_soundTime-=Time.deltaTime;
				}
			}else if(movementMotor.IsGrounded()){
				// The cry plays once per approach: sesCal is set again only when the path ahead is
				// clear, and _soundTime counts its 3 seconds down only while the animal is beyond
				// 8 units.
				if(sesCal && !GetComponent<AudioSource>().isPlaying && _soundTime < 0.01f){
					GetComponent<AudioSource>().PlayOneShot(ses);
					sesCal=false;
					_soundTime=3;
					}
				if (_enerji > 0){
					_enerji-=Time.deltaTime/5;
					}
				anim.Play("yurume");
				
				// _enerji starts at 1 and loses 0.2 per second, so the forward input falls from
				// 1.5 to 0.5 over about 5 seconds; after 2.5 seconds it is 0.5 + 0.5 = 1.0. The
				// clamp limit 1 + _enerji is always above that length, so the clamp leaves it
				// unchanged.
				Vector3 directionVector = new Vector3 (0, 0, 0.5f + _enerji);
				directionVector = Vector3.ClampMagnitude (directionVector, 1 + _enerji);
				movementMotor.inputMoveDirection = transform.TransformDirection(directionVector);
				
				Vector3 fwd = transform.TransformDirection (Vector3.forward);
				Ray ray = new Ray(rayPoint.position,fwd);
				Vector3i hitBlock,hitBlock2;
				bool YolaCikti = MapRayIntersection.Raycast(Map.instance,ray,0.5f,out hitBlock,out hitBlock2);
				if(YolaCikti){
						
						Block blok = Map.instance.GetBlock(hitBlock).block;
						if(blok.IsSolid()){
							if(blok.name=="Grass" || blok.name=="Dirt"||blok.name=="Sand"){
								movementMotor.inputJump=true;
							}
							transform.eulerAngles=new Vector3(0,transform.eulerAngles.y+45f,0);
						}
				}else{
					movementMotor.inputJump=false;
					sesCal=true;
					// With nothing ahead the animal slerps toward the player's own rotation, not
					// toward the player, by a fraction of Time.deltaTime*2 per frame, about 0.033
					// at 60 frames per second.
					Quaternion direction=Quaternion.Euler(oyuncu.transform.eulerAngles);
					transform.rotation=Quaternion.Slerp(transform.rotation,direction,Time.deltaTime*2);
				}
			}
		
		}
		if(AI == AILevel.evcil){
			if(mesafe>3){
				anim.Play("otlanma");
				movementMotor.inputMoveDirection=Vector3.zero;
				}else if(movementMotor.IsGrounded()){
				anim.Play("yurume");
				Vector3 directionVector = new Vector3 (0, 0, 0.1f);
				directionVector = Vector3.ClampMagnitude (directionVector, 1);
				movementMotor.inputMoveDirection = transform.TransformDirection(directionVector);
				Vector3 fwd = transform.TransformDirection (Vector3.forward);
				Ray ray = new Ray(rayPoint.position,fwd);
				Vector3i hitBlock,hitBlock2;
				bool YolaCikti = MapRayIntersection.Raycast(Map.instance,ray,0.5f,out hitBlock,out hitBlock2);
				if(YolaCikti){
						Block blok = Map.instance.GetBlock(hitBlock).block;
						if(blok.IsSolid()){
							if(blok.name=="Grass" || blok.name=="Dirt"||blok.name=="Sand"){
								movementMotor.inputJump=true;
							}
							transform.eulerAngles=new Vector3(0,transform.eulerAngles.y+45f,0);
						}
					}else{
						movementMotor.inputJump=false;
					}
				}

			}
	}
	/// <summary>
	/// Tints every renderer's material red for 0.2 seconds, then white; each renderer has its own
	/// try, so one failing entry does not stop the rest.
	/// </summary>
	IEnumerator RenkEfekt(){
		int sira=_renders.Length;
		for(int i=0; i < sira; i++){
			try{
				_renders[i].material.SetColor("_Color",Color.red);
				}catch(System.Exception e){
				}
			}

		yield return new WaitForSeconds(.2f);
		for(int j=0; j < sira; j++){
			try{
				_renders[j].material.SetColor("_Color",Color.white);
				}catch(System.Exception e){
				}
			}
	}
	public void Can()
	{
		// Each hit subtracts the static silahlar._silahPower. With _can 10 and a power of 3 the
		// values run 7, 4, 1, and the third hit kills, since the limit is <= 1.
		_can-=silahlar._silahPower;
		StartCoroutine("RenkEfekt");
		
			if(movementMotor.IsGrounded()){
				movementMotor.inputJump=true;
				// The hop is only given on the ground; ZiplaSil clears the jump input and sets
				// state 0 one second later.
				Invoke("ZiplaSil",1);
				transform.position=transform.position+new Vector3(0f,0.3f,0f);
				}
		// State 7 takes effect in the wander switch, which runs only while the animal is beyond 8
		// units.
		AIState=7;		
		if( _can <= 1) {
		
			GameObject eventManager = GameObject.FindGameObjectWithTag("eventManager");
			if(eventManager){
				if(AI == AILevel.yabani){
					eventManager.BroadcastMessage("SendEvent","Wild Animal ",SendMessageOptions.DontRequireReceiver);
				}else{
					eventManager.BroadcastMessage("SendEvent","Animal ",SendMessageOptions.DontRequireReceiver);}
			}
			if(gs.suankigorev==3){
				gs.GorevBitir();}
		// The _et drop appears one unit below the body; Death instead drops it at the exact
		// position.
		Instantiate(_et,transform.position - Vector3.up,Quaternion.identity);
		Destroy(this.gameObject);
		}
	}
	void Death(){
		Instantiate (_et, transform.position, Quaternion.identity);
		Destroy (this.gameObject);
		}
	void ZiplaSil(){
		movementMotor.inputJump=false;
		AIState = 0;
		}}
