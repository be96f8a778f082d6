/*
 * Runs one NPC's behaviour every physics step, with a configurable _senseDistance, emoji sprites
 * and an enemy mode. Beyond _senseDistance it wanders in random states. Within it, it shows a
 * greeting emoji every 3 seconds and walks forward until 2 units away, where it idles or, as an
 * enemy, attacks by sending CanDus to the player; after a hit a non-enemy runs forward instead.
 * ZiplamaDenetle, called from every moving branch except running, jumps, turns or faces the player
 * using two block rays. Can raises the emoji level, flashes the NPC, knocks it back and, at low
 * health, reports the death and drops _et.
 */
using UnityEngine;
using System.Collections;

public class npcAI : MonoBehaviour {
	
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
	float _enerji;
	public float _soundTime;
	public SpriteRenderer _emoji;
	public Sprite[] hi,smile,suprise,sad,angry;
	int _emoLevel;
	float _checkNexFrame;
	bool _kac;
	bool _isClosed;
	CharacterMotorSwimming swimmingMotor;
	public Renderer[] _renders;
	public bool _isEnemy;
	float AITime=3;
	public float _can=10;
	float _emoTime=5;
	public float _damage=0.3f;
	public float _senseDistance=8;
	bool sesCal=true;
	GorevSistemi gs;
	// Use this for initialization
	void Awake(){
	gs=FindObjectOfType<GorevSistemi>();
	movementMotor = GetComponent<CharacterMotor>();
	player =GameObject.FindWithTag("Player").transform;
	swimmingMotor = GetComponent<CharacterMotorSwimming>();
	_emoji.sprite=null;
	
	}
	void Start () {
		
	transform.eulerAngles=new Vector3(0,Random.Range(0,360),0);
	oyuncu=GameObject.FindWithTag("Player").transform;
	anim = GetComponent<Animator>();
	// Game mode 1 forces _isEnemy off, whatever the Inspector sets.
	if(mainMenuManager._gameMode == 1){_isEnemy=false;}
	}
	
	void FixedUpdate () {
		mesafe = Vector3.Distance(transform.position,player.position);
		if(mesafe > 40 && movementMotor.IsGrounded()){
			anim.enabled=false;
			movementMotor.enabled=false;
			return;
		}else if(!anim.enabled){
				anim.enabled=true;
				movementMotor.enabled=true;
			}
		// A shown emoji is cleared once _emoTime runs out, and the timer goes back to 5; _emoLevel
		// itself is not lowered here.
		if(_emoLevel > 0){
			_emoTime -= Time.deltaTime;
			if(_emoTime <= 0){
				_emoji.sprite=null;
				_emoTime=5f;
				}
			}
		if(swimmingMotor.IsInWater()){
			Destroy(gameObject,1);
		}
		if(transform.position.y<0){
			Destroy(this.gameObject);
		}
		if(AI == AILevel.yabani){
			
			if(mesafe > _senseDistance){
				AITime-=Time.deltaTime;
				if(AITime <= 0){
					// Values 0 to 3: 1 walks and the others idle; state 7 comes only from Can.
					AIState=Random.Range(0,4);
					AITime=3f;
					}
				
				switch (AIState)
				{
				case 0:
					anim.Play("idle");
					movementMotor.inputMoveDirection=Vector3.zero;
					break;
				case 1:
					if(movementMotor.IsGrounded()){
					transform.eulerAngles=new Vector3(0,transform.eulerAngles.y+0.1f,0);
					anim.Play("Walk");
					Vector3 directionVector = Vector3.forward;
					directionVector = Vector3.ClampMagnitude (directionVector, 1);
					movementMotor.inputMoveDirection = transform.TransformDirection(directionVector);
					ZiplamaDenetle();
					}
					break;
				case 7:
					if(!GetComponent<AudioSource>().isPlaying){
					
					sesCal=false;
					}
					
					if(movementMotor.IsGrounded()){
					movementMotor.inputJump=true;
					transform.eulerAngles=new Vector3(0,transform.eulerAngles.y+1f,0);
					anim.Play("Walk");
					Vector3 directionVector = Vector3.forward;
					directionVector = Vector3.ClampMagnitude (directionVector, 1);
					movementMotor.inputMoveDirection = transform.TransformDirection(directionVector);
					ZiplamaDenetle();
					}
					break;
				default:
					anim.Play("idle");
					movementMotor.inputMoveDirection=Vector3.zero;
					break;
				}
			if(_soundTime > 0){
				_soundTime-=Time.deltaTime;
				}
			}else{
				//OYUNCU YAKIN OLUNCA
				_checkNexFrame-=Time.deltaTime;		
				// Every 3 seconds a level of 0 or 1 becomes 1 and shows a random hi sprite; higher
				// levels, raised by Can, get no new sprite here.
				if (_checkNexFrame < 0){
				if(_emoLevel==0){
					_emoLevel=1;
					CheckEmo(1);}
				else if(_emoLevel == 1){
					_emoLevel=1;
					CheckEmo(1);}
				
				_checkNexFrame=3;
				}
				if(movementMotor.IsGrounded()){
					if(_kac){
					if(sesCal && !GetComponent<AudioSource>().isPlaying && _soundTime < 0.01f){
						GetComponent<AudioSource>().PlayOneShot(ses);
						sesCal=false;
						_soundTime=3;}
					if (_enerji > 0){
						_enerji-=Time.deltaTime/5;
					}
					anim.Play("Walk");
					
					// _enerji starts at 0 and is only lowered while positive, so this input is
					// (0,0,0.5), half speed.
					Vector3 directionVector = new Vector3 (0, 0, 0.5f + _enerji);
					directionVector = Vector3.ClampMagnitude (directionVector, 1 + _enerji);
					movementMotor.inputMoveDirection = transform.TransformDirection(directionVector);
					
					
					}else{
					// Walks between 2 units and _senseDistance; at 2 or closer it stops and either
					// idles or attacks.
					if(mesafe > 2 && mesafe < _senseDistance){
						anim.Play("Walk");
						
						Vector3 directionVector = new Vector3 (0, 0, 0.5f + _enerji);
						directionVector = Vector3.ClampMagnitude (directionVector, 1 + _enerji);
						movementMotor.inputMoveDirection = transform.TransformDirection(directionVector);
						
						_isClosed=true;
						}else{
							
						_isClosed=false;
						movementMotor.inputMoveDirection = Vector3.zero;
						if(!_isEnemy){
						anim.Play("idle");
							}else{
							
							anim.Play("Attack");
								// An enemy sends CanDus with twice _damage, 0.6 by default, on
								// every physics step it stays within 2 units.
								player.SendMessage("CanDus",_damage*2, SendMessageOptions.DontRequireReceiver);
								}
						}
					ZiplamaDenetle();
					}
				}
			}
		}
		if(AI == AILevel.evcil){
			if(mesafe > 3){
				anim.Play("idle");
				movementMotor.inputMoveDirection = Vector3.zero;
			}else if(movementMotor.IsGrounded()){
				anim.Play("Walk");
					Vector3 directionVector = new Vector3 (0, 0, 0.1f);
					directionVector = Vector3.ClampMagnitude (directionVector, 1);
					movementMotor.inputMoveDirection = transform.TransformDirection(directionVector);
				ZiplamaDenetle();
				}
		}
	}
	/// <summary>
	/// Casts two 1-unit block rays forward, one from rayPoint and one a unit higher. If the low ray
	/// hits a solid block, a clear high ray means a jump and a solid high block means a 90-degree
	/// turn. With the low path clear it drops the jump input and turns to face the player.
	/// </summary>
	public void ZiplamaDenetle(){
	Debug.Log("Ziplavoid");
		Vector3 fwd = transform.TransformDirection (Vector3.forward);
		Vector3 rayPoint2 = rayPoint.position +Vector3.up;
		Ray ray = new Ray(rayPoint.position,fwd);
		Ray ray2 = new Ray(rayPoint2,fwd);
		Vector3i hitBlock,hitBlock2,hitBlock3,hitBlock4;
		bool YolaCikti = MapRayIntersection.Raycast(Map.instance,ray,1f,out hitBlock,out hitBlock2);
		bool YolaCikti2 = MapRayIntersection.Raycast(Map.instance,ray2,1f,out hitBlock3,out hitBlock4);
		if(YolaCikti){
				
				Block blok = Map.instance.GetBlock(hitBlock).block;
				if(blok.IsSolid()){
					Block  yukarblok;
				Debug.DrawLine(rayPoint.position,(Vector3)hitBlock,Color.red,2);
				yukarblok = Map.instance.GetBlock(hitBlock3).block;
				if(_isEnemy && !YolaCikti2){
					Debug.Log("ad : " + gameObject.name + " değiyor");
					movementMotor.inputJump=true;
				}
					if(YolaCikti2 ){
						if(yukarblok.IsSolid()){
							Debug.DrawLine(rayPoint2,(Vector3)hitBlock3,Color.yellow,2);
							transform.eulerAngles=new Vector3(0,transform.eulerAngles.y+90f,0);
							}
						}else{
					movementMotor.inputJump=true;}
				}
			}else{
				movementMotor.inputJump=false;	
			// Using its own height keeps the NPC upright while it turns toward the player.
			transform.LookAt(new Vector3(oyuncu.position.x,transform.position.y,oyuncu.position.z));
			}

	}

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
		// Each hit raises _emoLevel by one, and CheckEmo picks the matching set: 2 smile, 3
		// suprise, 4 sad, 5 and above angry; the new sprite stays for 3 seconds.
		_emoLevel++;
		_emoTime=3;
		Debug.Log(_emoLevel);
		
		CheckEmo(_emoLevel);	
		StartCoroutine("RenkEfekt");
		
		_can-=silahlar._silahPower;
		GetComponent<AudioSource>().PlayOneShot(ses);
		if(movementMotor.IsGrounded()){
				movementMotor.inputJump=true;
				Invoke("ZiplaSil",1);
				if(_isEnemy){
				// On the ground an enemy is pushed 0.3 up and 0.2 along the player's forward; any
				// other NPC hops 0.3 up, enters state 7 and starts running through _kac.
				Vector3 fwd = player.transform.TransformDirection (Vector3.forward/5);
				transform.position=transform.position+new Vector3(0f,0.3f,0f) + fwd;
				}else{
				transform.position=transform.position+new Vector3(0f,0.3f,0f);
				AIState=7;
				_kac=true;
				}
		}
		// At _can 1 or lower the death is reported as Enemy or NPC, and only an enemy death can
		// end task 6. _et is optional here and keeps its own prefab rotation.
		if(_can <= 1) {
		
			GameObject eventManager = GameObject.FindGameObjectWithTag("eventManager");
			if(eventManager){
				if(_isEnemy){
					eventManager.BroadcastMessage("SendEvent","Enemy",SendMessageOptions.DontRequireReceiver);
					if(gs.suankigorev==6){
						gs.GorevBitir();}
					}
				else	{eventManager.BroadcastMessage("SendEvent","NPC",SendMessageOptions.DontRequireReceiver);}
			}
			if(_et){
			Instantiate(_et,transform.position,_et.rotation);
			}
		Destroy(this.gameObject);
		}
	}
	void Death(){
		if(_et){
			Instantiate(_et,transform.position,Quaternion.identity);
			}
		Destroy(this.gameObject);
		}
	/// <summary>
	/// Level 5 and any value outside 1 to 4 show an angry sprite.
	/// </summary>
	void CheckEmo(int id){
		switch (id)
		{
		case 1:
			// Random.Range with ints excludes the top, so any sprite of each array can be picked;
			// each array needs at least one entry.
			_emoji.sprite=hi[Random.Range(0,hi.Length)];
			break;
		case 2:
			_emoji.sprite=smile[Random.Range(0,smile.Length)];
			break;
		case 3:
			_emoji.sprite=suprise[Random.Range(0,suprise.Length)];
			break;
		case 4:
			_emoji.sprite=sad[Random.Range(0,sad.Length)];
			break;
		case 5:
			_emoji.sprite=angry[Random.Range(0,angry.Length)];
			break;
		default:
			_emoji.sprite=angry[Random.Range(0,angry.Length)];
			break;
		}
	}
	/// <summary>
	/// Runs one second after a grounded hit: it clears the jump input and resets the wander state
	/// to 0, ending state 7.
	/// </summary>
	void ZiplaSil(){
		movementMotor.inputJump=false;
		AIState = 0;
		}		
		
}
