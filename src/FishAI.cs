/*
 * Moves a fish along the children of the Waypoints object. While the player is within 60 units and
 * IsInWater or IsBogulma returns true, it turns toward the player instead, sending CanDus with 1
 * on each frame it is between 0.5 and 2 units away. Beyond 100 units its animator and mesh are
 * switched off and it stops moving.
 */
using UnityEngine;

public class FishAI : MonoBehaviour {

	Transform[] wayPoints;

	int sira=1;

	Transform _player;

	bool _takip=true;

	Animator _anim;
	public GameObject _mesh;

	// Use this for initialization
	void Start () {

		GameObject hedefler = GameObject.FindGameObjectWithTag("Waypoints");
		// GetComponentsInChildren includes the parent's own Transform at index 0, so the start and
		// wraparound use indices from 1. Random.Range with ints excludes its maximum, giving a
		// start of 1 to Length-2.
		wayPoints = hedefler.GetComponentsInChildren<Transform>();
		_player=GameObject.FindGameObjectWithTag("Player").transform;

		sira=Random.Range(1, wayPoints.Length-1);

		transform.position=wayPoints[sira].position;
		transform.position = new Vector3(transform.position.x, 23.84f, transform.position.z);

		_anim=GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {


		float distToPlane=Vector3.Distance(transform.position, _player.position);


		if(distToPlane>100){
			_anim.enabled=false;
			_mesh.SetActive(false);
			transform.position = new Vector3 (transform.position.x, 23f, transform.position.z);
			return;
		}else{
			if(!_anim.enabled){
				_anim.enabled=true;
				_mesh.SetActive(true);
			}
		}

		if(distToPlane<60){

			if(_player.GetComponent<CharacterMotorSwimming>().IsInWater() || _player.GetComponent<CharacterMotorSwimming>().IsBogulma()){
				_takip=false;
				if(distToPlane>0.5f&&distToPlane<2){
					_player.SendMessage("CanDus", 1f, SendMessageOptions.DontRequireReceiver);
				}else{
				transform.LookAt(_player.position);
				transform.Translate(Vector3.forward/5);
				}
			}else{
				_takip=true;
			}

		}else{
			_takip=true;
		}




		if(_takip){
			float distToPlane2=Vector3.Distance(transform.position, wayPoints[sira].position);

			Vector3 dir=wayPoints[sira].position-transform.position;

			Quaternion rotation=Quaternion.LookRotation(dir);
			transform.rotation=Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime);

			transform.Translate(Vector3.forward/5);

			if(distToPlane2<5){
				sira++;
				if(sira>wayPoints.Length-1){
					sira=1;
				}
			}
		}


	}
}
