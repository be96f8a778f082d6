/*
 * Spawns a batch of random prefabs from hayvan around this object once the Player-tagged object
 * comes within 20 units. It spawns one per frame, _seed of them in all, each offset by up to
 * _randomOffset on x and z. After a batch, time is counted only while the player stays within 50
 * units. After 1500 seconds the spawner rearms and halves _seed, never below 1.
 */
using UnityEngine;
using System.Collections;

public class AnimalCreator : MonoBehaviour {

	public Transform[] hayvan;
	Transform oyuncu;
	float mesafe;
	float sure;
	bool olustur=true;
	bool _create=true;

	public float _randomOffset=3;

	public int _seed=5;

	// Use this for initialization
	void Start () {
		oyuncu=GameObject.FindWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
	
		mesafe=Vector3.Distance(transform.position, oyuncu.position);

		if(mesafe<20 && olustur && _create){
			StartCoroutine("CreateAnimal");
			olustur=false;
		}

		if(mesafe<50 && !olustur){
			sure+=Time.deltaTime;

			if(sure>1500){

				olustur=true;
				sure=0;
				_seed/=2;

				if(_seed<=0){
					_seed=1;
				}

			}

		}

	}

	void OnDrawGizmos(){
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(transform.position, 1);
	}


	IEnumerator CreateAnimal(){

		_create=false;

		for(int i=0;i<_seed;i++){
			
			Vector3 pos = new Vector3(transform.position.x+Random.Range(-_randomOffset, _randomOffset), transform.position.y, transform.position.z+Random.Range(-_randomOffset, _randomOffset));
			
			Instantiate(hayvan[Random.Range(0, hayvan.Length)], pos, transform.rotation);
			
			yield return new WaitForEndOfFrame();
			
		}

		_create=true;

	}

}
