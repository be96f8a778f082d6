/*
 * Spawns a batch of animal prefabs near the player. After a 3-second delay it checks for objects
 * tagged "inek". When none exist and no batch is running, CreateAnimal places _seed random
 * prefabs, one per frame, up to 60 units away on x and z and 5 units up.
 */
using UnityEngine;
using System.Collections;

public class AnimalManager : MonoBehaviour {
	public Transform[] hayvan;
	Transform oyuncu;
	bool olustur;
	float sure;
	float checkTime=2f;
	public int _seed=5;
	bool _create=true;
	// Use this for initialization
	void Start () {
		 oyuncu=GameObject.FindWithTag("Player").transform;
		}
	
	// Update is called once per frame
	void Update () {
		if(!olustur)
		{sure+=Time.deltaTime;
		if(sure > 3){
			olustur=true;}
		return;
		}
		checkTime-=Time.deltaTime;
		if(checkTime < 1f){
			GameObject[] animals = GameObject.FindGameObjectsWithTag("inek");
			if(animals.Length < 1 && _create){
				StartCoroutine("CreateAnimal");}
		// The next check comes when this drops below 1, about 149 seconds later.
		checkTime = 150;
		}
	}
		
	IEnumerator CreateAnimal(){
		_create=false;
		for(int i=0;i < _seed; i++){
			Vector3 pos = new Vector3(oyuncu.transform.position.x + Random.Range(-60,60),oyuncu.transform.position.y+5,oyuncu.transform.position.z + Random.Range(-60,60));
			Instantiate(hayvan[Random.Range(0,hayvan.Length)],pos,this.transform.rotation);
			yield return new WaitForEndOfFrame();
		}
		_create=true;
	}
}
