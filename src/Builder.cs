/*
 * Drives the player's block interaction each frame: holding fire on a voxel fills a break timer
 * shown on a slider, a short tap places the selected block or uses a food item from the active
 * slot, and a tapped physics target takes damage instead. Update is the hub; GetCursor raycasts
 * the voxel map for the target cell and Saldir raycasts physics colliders, and the flags they set
 * (_silAnim, _canAdd, _canCrack) gate the break and place paths. A placed TNT block starts the
 * Explode coroutine, which clears a fixed 25-cell pattern and kills nearby tagged creatures.
 * Several static fields share this state with other scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ControlFreak2;


public class Builder : MonoBehaviour {

	public GameObject cursor;
	public GameObject _tnt;
	public static bool _isAvaible = true;

	CharacterCollider character;
	Transform camera;

	Block selectedBlock;
	Vector3i[] pattern;
	/// <summary>
	/// Hit points of the targeted block: the break timer must reach this value, and it is also the
	/// slider's maximum.
	/// </summary>
	public float _power = 1;
	/// <summary>
	/// Type of the block last aimed at; it indexes kirmaAudioClip and is passed to the dropped
	/// pickup's ActiveEffect.
	/// </summary>
	int kirilacak = 1;

	/// <summary>
	/// True until the first Update has placed the player through readPos.
	/// </summary>
	bool _posYukle = true;
	public Slider deleteSlider;
	public GameObject kirEfekt;
	public AudioClip[] kirmaAudioClip;

	bool _silAnim;
	public float deleteTime = 2;
	/// <summary>
	/// Seconds fire has been held; a placement only happens if this is at most 0.15 at release.
	/// </summary>
	float _pushTime;
	public  Animator anim;
	public GameObject kirmaSes;

	public static bool _onFocus = false;
	bool _canCrack = false;

	/// <summary>
	/// Block id of the last target, given to the dropped pickup as its item id.
	/// </summary>
	public static int _effectCube = 3;

	public AudioClip ot, toprak, tas, cam, tahta, kumas;

	Inventory mainInventory;

	public GameObject _icon;
	public static bool _firstTime = false;

	public GameObject HasarCanvas;
	public float pozdeger;


	GorevSistemi gs;


	/// <summary>
	/// Id of the last food used from a slot; the slot-less tap branch applies that food's effect
	/// once more and then clears it.
	/// </summary>
	int _yemekTMP;

	/// <summary>
	/// When true, the slot-less branch may place one block and apply a pending 184 or 186 food;
	/// slot use sets it back to true.
	/// </summary>
	bool _hak = true;

	public bool binek;
	public GameObject binekObj;
	public GameObject binekinbuton;

	TPSModu tps;

	/// <summary>
	/// Break progress, compared against _power; a break, a placement or Sil resets it to 0.
	/// </summary>
	float killTime;
	public bool siliniyor;
	public float addTime;


	void Awake()
	{
		tps = GetComponent<TPSModu> ();
		gs = FindObjectOfType<GorevSistemi> ();
		deleteSlider = GameObject.FindGameObjectWithTag ("DeleteSlider").GetComponent<Slider> ();
		// Offsets that Explode clears around the TNT cell: the cell itself, its 6 face neighbours,
		// the 12 edge diagonals, and the 6 cells two steps away along each axis, for 25 in all;
		// the 8 corner cells are not included.
		pattern = new Vector3i[25];
		pattern [0] = new Vector3i (0, 0, 0);
		pattern [1] = new Vector3i (1, 0, 0);
		pattern [2] = new Vector3i (-1, 0, 0);
		pattern [3] = new Vector3i (0, 0, -1);
		pattern [4] = new Vector3i (0, 0, 1);
		pattern [5] = new Vector3i (0, 1, 1);
		pattern [6] = new Vector3i (0, 1, -1);
		pattern [7] = new Vector3i (-1, 1, 0);
		pattern [8] = new Vector3i (1, 1, 0);
		pattern [9] = new Vector3i (1, -1, 0);
		pattern [10] = new Vector3i (-1, -1, 0);
		pattern [11] = new Vector3i (0, -1, -1);
		pattern [12] = new Vector3i (0, -1, 1);
		pattern [13] = new Vector3i (2, 0, 0);
		pattern [14] = new Vector3i (-2, 0, 0);
		pattern [15] = new Vector3i (0, 0, -2);
		pattern [16] = new Vector3i (0, 0, 2);	
		pattern [17] = new Vector3i (-1, 0, 1);
		pattern [18] = new Vector3i (-1, 0, -1);
		pattern [19] = new Vector3i (1, 0, -1);
		pattern [20] = new Vector3i (1, 0, 1);
		pattern [21] = new Vector3i (0, 1, 0);
		pattern [22] = new Vector3i (0, 2, 0);
		pattern [23] = new Vector3i (0, -1, 0);
		pattern [24] = new Vector3i (0, -2, 0);


	}
	void Start()
	{
		character = GetComponent<CharacterCollider>();
		camera = GetComponentInChildren<Camera>().transform;
		// The prefab reference is replaced by its clone, so later code moves the scene instance.
		cursor = Instantiate(cursor) as GameObject;
		
	}

	/// <summary>
	/// Restores this world's saved position from ES2, using a key built from the world name and a
	/// fixed tag; only the position is restored. The fallback "pos" spawn object supplies the
	/// rotation as well, and if neither exists the transform is left unchanged.
	/// </summary>
	void readPos()
	{
		string _world = PauseGUI.worldName;
		if (ES2.Exists (_world + "W?tag=_position")) {
			Vector3 _vector = ES2.Load<Vector3> (_world + "W?tag=_position");
			transform.position = _vector;
		} else {
			GameObject startPoint = GameObject.FindGameObjectWithTag ("pos");
			if (startPoint) {
			
				transform.position = startPoint.transform.position;
				transform.rotation = startPoint.transform.rotation;
			}
		}
	
	}

	public void SetSelectedBlock(Block block)
	{
		selectedBlock = block;
	}

	public Block GetSelectedBlock()
	{
		return selectedBlock;
	}

	void Update()
	{
		if (binek) {
			binekinbuton.SetActive (true);
		} else {
			binekinbuton.SetActive (false);
		}

		// Runs once, on the first Update rather than in Start.
		if (_posYukle) {
			readPos ();
			_posYukle = false;


		}

		// Both early returns skip the rest of Update, including the cursor update at the end, so
		// the cursor keeps its last position and visibility while movement or building is
		// disabled.
		if (!PanelActivator.canMove)
			return;
		if (!_isAvaible)
			return;

		if (CF2Input.GetButtonDown ("Fire1")) {
			Saldir ();
			anim.Play ("aletlerSaldir");
		}
		

		Map map = Map.instance;
		SunLightmap sunlightmap = SunLightmap.instance;
		GlowLightmap glowlightmap = GlowLightmap.instance;


		if (Input.GetMouseButtonDown (0)) {
			
			Vector3i? pick = GetCursor (false);
			if (pick.HasValue) {
				bool ray = sunlightmap.raymap.IsRay (pick.Value);
				int sunvalue = sunlightmap.GetLight (pick.Value);
				int glowvalue = glowlightmap.GetLight (pick.Value);
			}

		}
		if (Input.GetKeyDown (KeyCode.RightControl)) {
			
			Vector3i? pick = GetCursor (true);
			if (pick.HasValue) {
				
				string test = map.GetBlock (pick.Value).ToString ();
				int sunvalue = sunlightmap.GetLight (pick.Value);
				int glowvalue = glowlightmap.GetLight (pick.Value);
			}

		}

		// While fire is held, the target's stats are refreshed every frame. After release, Ekle
		// zeroes _pushTime 0.1 s later, so the placement check on release can still read how long
		// the press lasted.
		if (CF2Input.GetButton ("Fire1")) {

			_pushTime += Time.deltaTime;

			var pick = GetCursor (true);
			// With nothing under the cursor, pick.Value throws. The catch then keeps the power,
			// type, sound and drop id of the last block aimed at.
			try {
	
				_power = map.GetBlock (pick.Value).block._power;
				kirilacak = map.GetBlock (pick.Value).block._type;
				kirmaSes.GetComponent<AudioSource> ().clip = kirmaAudioClip [kirilacak];
				_effectCube = map.GetBlock (pick.Value).block.blockID;
			} 
			catch (System.Exception) {
			}
		} else {
			Invoke("Ekle",0.1f);

		}

		// The slider is visible only during a break, so its alpha also serves as the breaking
		// state that drives the attack animation and the breaking sound.
		if (deleteSlider.GetComponent<CanvasGroup> ().alpha == 1) {
			tps.Atak ();
			anim.Play ("aletlerSaldir");
			kirmaSes.GetComponent<AudioSource> ().enabled = true;
		} else {
			anim.Play ("aletlerBekle");
			kirmaSes.GetComponent<AudioSource> ().enabled = false;

		}

		// Breaking needs the last Saldir ray to have missed every collider, fire held, the stick
		// within 0.1 of rest on both axes, and the first touch moved at most 2 pixels this frame.
		if (_canCrack && CF2Input.GetButton ("Fire1") && Mathf.Abs (CF2Input.GetAxis ("Vertical")) <= 0.1f && Mathf.Abs (CF2Input.GetAxis ("Horizontal")) <= 0.1f) {

			if (Input.touches [0].deltaPosition.magnitude <= 2 ) {
				siliniyor =true;

				// Game mode 1 breaks at a fixed 12 per second; other modes use the weapon power.
				// Example: a block with _power 2 breaks in about 0.17 s in mode 1, or in 2 s with
				// a weapon power of 1.
				if (mainMenuManager._gameMode == 1) {
					killTime += Time.deltaTime*12f;
				} else {
					killTime += Time.deltaTime*silahlar._silahPower;
				}
				// The slider appears only after 0.1 of progress and while GetCursor is hitting a
				// block; it is then moved to the touch point.
				if (killTime > 0.1f && _silAnim) {
				

					deleteSlider.GetComponent<CanvasGroup> ().alpha = 1;

					deleteSlider.GetComponent<CanvasGroup> ().blocksRaycasts =  true;
					deleteSlider.GetComponent<CanvasGroup> ().interactable = true;

					deleteSlider.transform.position = Input.mousePosition;

					_onFocus = true;
					if (UseButtonBridge._obj != null) {
						UseButtonBridge._obj.BroadcastMessage ("Eskit", SendMessageOptions.DontRequireReceiver);
					}
				}

				deleteSlider.maxValue = _power;
				deleteSlider.value = killTime;
				// Magma is never removed, and because killTime is not reset for it, the slider
				// stays full while fire is held.
				if (killTime >= _power) {
					// cube broke
					print ("remove");
					var pick = GetCursor (true);
					if (pick.HasValue) {
						
						if (map.GetBlock (pick.Value).block.name != "Magma") {
							var cube = map.GetBlock (pick.Value);
							MapBuilder.SetBlockAndRebuild (map, pick.Value, new DataBlock ());
							Debug.Log ("Krilan nesne : " + cube.blockID);
							// Quest hooks: breaking a type-6 block during quest 1, or a type-2
							// block during quest 5, finishes the current quest.
							if (cube.block._type == 6 && gs.suankigorev == 1) {
								// brick kir
								gs.GorevBitir ();
							}
							if (cube.block._type == 2 && gs.suankigorev == 5) {
								// dirt kir
								gs.GorevBitir ();
							}

							// Only mode 0 spawns a pickup. It is named and numbered after the
							// broken block, lifted 0.25 above the cell's corner, and destroyed
							// after 20 s.
							if (mainMenuManager._gameMode == 0) {
								GameObject eff = Instantiate (kirEfekt) as GameObject;
								eff.GetComponent<PickUpItem> ().item.itemName = cube.block.name;
								eff.GetComponent<PickUpItem> ().item.itemID = _effectCube;

								eff.transform.position = new Vector3 (pick.Value.x, pick.Value.y+0.25f, pick.Value.z);
								eff.BroadcastMessage ("ActiveEffect", kirilacak, SendMessageOptions.DontRequireReceiver);
								Destroy (eff, 20);
							}
							killTime = 0;
		
						}
						

					}

				}
			} else {
				// Sil is queued 0.1 s later rather than called now; a queued Sil still runs if
				// breaking resumes within that delay, which resets the progress.
				Invoke ("Sil", 0.1f);
				_onFocus = false;
			}
		} else {
			Invoke ("Sil", 0.1f);
			_onFocus = false;
		}



		// Placement fires on release of a short tap (held at most 0.15 s). It also needs no break
		// in progress, the stick within 0.05 of rest, the last Saldir ray to have missed, a
		// positive BlokManager.sira and _isAlet false.
		if (BlokManager.sira > 0 && !_isAlet && _canAdd && _pushTime<=0.15f && CF2Input.GetKeyUp (KeyCode.Mouse0) && !siliniyor && Mathf.Abs (CF2Input.GetAxis ("Vertical")) <= 0.05f && Mathf.Abs (CF2Input.GetAxis ("Horizontal")) <= 0.05f) {
			Debug.Log ("Girilen kup ");
			// An active slot holding food id 184 or 186 to 189 is used up instead of placing a
			// block: one item is dropped from the icon, the matching stat message goes to this
			// object's hierarchy, the id is remembered and Update returns. Any other slot item
			// falls through to placement.
			if (UseButtonBridge._obj != null) {
				if (UseButtonBridge._obj.GetComponent<ItemOnObject>().item.itemID==184) {
					_yemekTMP = 184;
						_icon.BroadcastMessage ("KupDus", SendMessageOptions.DontRequireReceiver);
					BroadcastMessage ("PastaEkle", 5, SendMessageOptions.DontRequireReceiver);
					Text debugText = GameObject.FindGameObjectWithTag ("debug").GetComponent<Text> ();
					if (debugText) {
						debugText.text = "Used: Bread - Added +5 Mana";
					}
					_hak = true;
					return;
				} else if (UseButtonBridge._obj.GetComponent<ItemOnObject>().item.itemID==186) {
					_yemekTMP = 186;
						_icon.BroadcastMessage ("KupDus", SendMessageOptions.DontRequireReceiver);
					BroadcastMessage ("CanEkle", 25, SendMessageOptions.DontRequireReceiver);
					Text debugText = GameObject.FindGameObjectWithTag ("debug").GetComponent<Text> ();
					if (debugText) {
						debugText.text = "Used: Red Syrup - Added +25 Health";
					}
					_hak = true;
					return;
				} else if (UseButtonBridge._obj.GetComponent<ItemOnObject>().item.itemID==187) {
					_yemekTMP = 187;
						_icon.BroadcastMessage ("KupDus", SendMessageOptions.DontRequireReceiver);
					BroadcastMessage ("AcEkle", 25, SendMessageOptions.DontRequireReceiver);
					Text debugText = GameObject.FindGameObjectWithTag ("debug").GetComponent<Text> ();
					if (debugText) {
						debugText.text = "Used: Fresh Meat - Added +25 ";
					}
					_hak = true;
					return;
				} else if (UseButtonBridge._obj.GetComponent<ItemOnObject>().item.itemID==188) {
					_yemekTMP = 188;
						_icon.BroadcastMessage ("KupDus", SendMessageOptions.DontRequireReceiver);
					BroadcastMessage ("AcEkle", 25, SendMessageOptions.DontRequireReceiver);
					Text debugText = GameObject.FindGameObjectWithTag ("debug").GetComponent<Text> ();
					if (debugText) {
						debugText.text = "Used: Fried Meat - Added +25 ";
					}
					_hak = true;
					return;
				} else if (UseButtonBridge._obj.GetComponent<ItemOnObject>().item.itemID==189) {
					_yemekTMP = 189;
						_icon.BroadcastMessage ("KupDus", SendMessageOptions.DontRequireReceiver);
					BroadcastMessage ("AcEkle", 60, SendMessageOptions.DontRequireReceiver);
					Text debugText = GameObject.FindGameObjectWithTag ("debug").GetComponent<Text> ();
					if (debugText) {
						debugText.text = "Used: Hamburger - Added +25 ";
					}
					_hak = true;
					return;
				}


			} else {
				
				
				
				
				// With no active slot, the remembered food is applied once more: 184 and 186 only
				// while _hak is true, 187 to 189 regardless, and each id is cleared after use.
				// SetCube 300 is broadcast afterwards.
				if (_hak) {

					if (_yemekTMP == 184) {
						BroadcastMessage ("PastaEkle", 5, SendMessageOptions.DontRequireReceiver);
						_yemekTMP = 0;
						Text debugText = GameObject.FindGameObjectWithTag ("debug").GetComponent<Text> ();
						if (debugText) {
							debugText.text = "Used: Bread - Added +5 Mana";
						}

					} 
					if (_yemekTMP == 186) {

						BroadcastMessage ("CanEkle", 25, SendMessageOptions.DontRequireReceiver);
						Text debugText = GameObject.FindGameObjectWithTag ("debug").GetComponent<Text> ();
						if (debugText) {
							debugText.text = "Used: Red Syrup - Added +25 Health";
						}

						_yemekTMP = 0;
					}
					_hak = false;
				} 
			
		

				if (_yemekTMP == 187) {
				
					BroadcastMessage ("AcEkle", 25, SendMessageOptions.DontRequireReceiver);
					Text debugText = GameObject.FindGameObjectWithTag ("debug").GetComponent<Text> ();
					if (debugText) {
						debugText.text = "Used: Fresh Meat - Added +25 ";
					}

					_yemekTMP = 0;

				} 

				_hak = false;
				if (_yemekTMP == 188) {
					BroadcastMessage ("AcEkle", 25, SendMessageOptions.DontRequireReceiver);
					Text debugText = GameObject.FindGameObjectWithTag ("debug").GetComponent<Text> ();
					if (debugText) {
						debugText.text = "Used: Fried Meat - Added +25 ";
					}

					_yemekTMP = 0;
				} 
				_hak = false;
				if (_yemekTMP == 189) {
					BroadcastMessage ("AcEkle", 60, SendMessageOptions.DontRequireReceiver);
					Text debugText = GameObject.FindGameObjectWithTag ("debug").GetComponent<Text> ();
					if (debugText) {
						debugText.text = "Used: Hamburger - Added +25 ";
					}

					_yemekTMP = 0;
				} 
				_hak = false;

			
				gameObject.BroadcastMessage ("SetCube", 300, SendMessageOptions.DontRequireReceiver);
				
				
			}



			// Placement targets the empty cell in front of the hit face. It is skipped if that
			// cell's box overlaps the character, whose collider position is first synced to the
			// transform.
			Vector3i? pick = GetCursor (false);
			if (pick.HasValue) {
				character.pos = transform.position;
				bool test = BoxCollision.GetContactBoxCharacter ((Vector3)pick.Value, character) == null;
				if (test) {
					anim.Play ("aletlerSaldir");
					// The block's direction is the player's backward vector snapped to an axis.
					BlockDirection dir = GetDirection (-transform.forward);
					DataBlock db = new DataBlock (selectedBlock, dir);
					// With a slot item, every tap places a block and, in mode 0, takes one from
					// the slot icon. Without one, only a single placement is allowed until _hak is
					// set again, and selectedBlock is cleared.
					if (UseButtonBridge._obj != null) {
						if (mainMenuManager._gameMode == 0) {
							_icon.BroadcastMessage ("KupDus", SendMessageOptions.DontRequireReceiver);
						}
						MapBuilder.SetBlockAndRebuild (map, pick.Value, db);
						_hak = true;
					} else {
						if (_hak) {
							MapBuilder.SetBlockAndRebuild (map, pick.Value, db);
							_hak = false;

						}

						gameObject.BroadcastMessage ("SetCube", 300, SendMessageOptions.DontRequireReceiver);
						selectedBlock = null;
					}


					// When _firstTime is set, the same cell is written a second time and the flag
					// is cleared.
					if (_firstTime) {
						MapBuilder.SetBlockAndRebuild (map, pick.Value, db);
						_firstTime = false;
					}
					killTime = 0;
					// A null block makes the name read throw; the catch only logs it.
					try {

					// The placed block is read from db, as the slot-less branch has dropped
					// selectedBlock by now.
					if (db.block.name == "TNT") {
						Debug.Log ("patlat");
						StartCoroutine ("Explode", pick);
					}
				} catch (System.Exception ) {
					Debug.Log ("No data");
				}



					

				}
			}

		}

		// The cursor marker sits at the centre of the targeted block (the cell corner plus half a
		// unit on each axis) and is hidden when the map ray hits nothing within 10 units.
		var p = GetCursor (true);
		cursor.SetActive (p.HasValue);
		if (p.HasValue) {
			cursor.transform.position = (Vector3)p.Value + Vector3.one / 2;
		}

	}

	/// <summary>
	/// Clears the hold timer; Update invokes it with a 0.1 s delay.
	/// </summary>
	public void Ekle(){
		_pushTime = 0;
	}
	/// <summary>
	/// Cancels a break: clears the progress and the breaking flag, and hides, disables and empties
	/// the slider.
	/// </summary>
	public void Sil()
	{
			siliniyor =false;
		killTime = 0;
		deleteSlider.GetComponent<CanvasGroup> ().alpha = 0;

		deleteSlider.GetComponent<CanvasGroup> ().blocksRaycasts =  false;
		deleteSlider.GetComponent<CanvasGroup> ().interactable = false;
		deleteSlider.value = 0;
	}


	/// <summary>
	/// Forwards to binekin on the Binek component of binekObj, but only while binek is set.
	/// </summary>
	public void BinekDenin()
	{
		if (binek) {
			binekObj.GetComponent<Binek> ().binekin ();
		}
	}

	/// <summary>
	/// Spawns the TNT prefab one unit above the cell's centre, waits three one-second steps, then
	/// starts a camera shake scaled by the player's distance. It then empties the 25 pattern cells
	/// one per frame, and afterwards sends Death to each "inek"-tagged object within 8 units, again
	/// one per frame.
	/// </summary>
	IEnumerator Explode(Vector3i pos)
	{
		Instantiate (_tnt, (Vector3)pos + new Vector3(0.5f,0,0.5f)+ Vector3.up, Quaternion.identity);
		int sayac = 0;
		while (sayac < 3) {
			yield return new WaitForSeconds (1);
			sayac++;
		}
		CameraShake._mesafe = Vector3.Distance (transform.position, (Vector3)pos);
		CameraShake.started = true;
		CameraShake.seconds =1;
		CameraShake._canDus = true;


		Debug.Log ("Patladi...");
		Map map = Map.instance;
		for (int i = 0; i < pattern.Length; i++) {
			MapBuilder.SetBlockAndRebuild (map, pos + pattern [i], new DataBlock ());
			yield return new WaitForEndOfFrame ();
		}


		// öldürülecek canlıları bulalım
		var _canlilar = GameObject.FindGameObjectsWithTag ("inek");
		Debug.Log ("Toplam Canli " + _canlilar.Length);
		if (_canlilar.Length > 0) {

			foreach (GameObject _canli in _canlilar) {
				float distance = Vector3.Distance ((Vector3)pos, _canli.transform.position);
				if (distance < 8) {
					_canli.SendMessage ("Death",SendMessageOptions.DontRequireReceiver);
				}
				yield return new WaitForEndOfFrame ();

			}

		}
	}

	/// <summary>
	/// Casts a 10-unit physics ray from a touch: the second touch while the stick is off centre,
	/// otherwise the first. Any hit blocks both breaking and placing until a later press misses. A
	/// hit on an "inek" object spawns a blood effect and a floating label showing the weapon power,
	/// and sends the object Can.
	/// </summary>
	void Saldir()
	{
		
		RaycastHit hit;

		Ray ray;


		if (Mathf.Abs (CF2Input.GetAxis ("Horizontal")) > 0 || Mathf.Abs (CF2Input.GetAxis ("Vertical")) > 0) {
			ray = tps.anaKamera.ScreenPointToRay (Input.touches [1].position);
		} else {
			ray = tps.anaKamera.ScreenPointToRay (Input.touches [0].position);
		}

		if(Physics.Raycast(ray, out hit, 10))
		{

			_canAdd = false;
			_canCrack = false;
			if (hit.transform.tag == "inek" && hit.distance <= 10) {

				Instantiate (Resources.Load ("Kan"), hit.point, Quaternion.identity);


				Vector3 efektPos = new Vector3 (hit.transform.position.x, hit.transform.position.y + pozdeger, hit.transform.position.z);
				GameObject HasarCanvasobj = (GameObject)Instantiate (HasarCanvas, efektPos, Quaternion.identity);
				HasarCanvasobj.GetComponentInChildren<Text>().text = "-" +silahlar._silahPower.ToString();

				HasarCanvasobj.GetComponent<HasarCanvas> ().karakter = gameObject;
				hit.collider.SendMessage ("Can",SendMessageOptions.DontRequireReceiver);

			}

		}else {
			_canAdd = true;
			_canCrack = true;
		}

	}


	/// <summary>
	/// Raycasts the voxel map 10 units through the screen point. With inside set it returns the hit
	/// cell, otherwise the empty cell before the hit face; a CrossBlock always returns the hit
	/// cell. _silAnim records whether anything was hit.
	/// </summary>
	public Vector3i? GetCursor(bool inside)
	{
		Ray ray = tps.anaKamera.ScreenPointToRay(Input.mousePosition);

		Vector3i hit;
		Vector3i adjacent;
		bool found = MapRayIntersection.Raycast(Map.instance, ray, 10, out hit, out adjacent);
		

		if (found) {
			_silAnim = true; // boru basıldığı anda null hatası veriyordu, düzeltmek için bu kontrol sisteminden geçsin
			Block block = Map.instance.GetBlock(hit).block;
			if (block is CrossBlock) {
				inside = true;
			}
			return inside ? hit : adjacent;
		}
		_silAnim = false;
		return null;
	}

	/// <summary>
	/// Set by Saldir: false after a press hits a physics collider, true after a miss.
	/// </summary>
	bool _canAdd = true;

	public static bool _isAlet = false;






	/// <summary>
	/// Snaps a direction to the dominant horizontal axis; z wins ties and zero counts as positive.
	/// Example: (0.3, 0, -0.8) gives BACKWARD, and (0.5, 0, 0.5) gives FORWARD.
	/// </summary>
	static BlockDirection GetDirection(Vector3 dir)
	{
		if (Mathf.Abs(dir.z) >= Mathf.Abs(dir.x)) {
			if (dir.z >= 0) {
				return BlockDirection.FORWARD;
			} else {
				return BlockDirection.BACKWARD;
			}
		} else {
			if (dir.x >= 0) {
				return BlockDirection.RIGHT;
			} else {
				return BlockDirection.LEFT;
			}
		}
	}
}
