/*
 * Tracks task progress. Start spawns one GorevObje row per gorevler entry under gorevParent.
 * Denetle shows the rows up to suankigorev, marks the earlier ones finished and sizes the parent.
 * GorevBitir advances the index, and the index is saved to or deleted from PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GorevSistemi : MonoBehaviour {
	public List <GorevItem> gorevler;
	public int suankigorev;
	public GameObject gorevParent;
	public GameObject gorevObj;
	public GameObject bildirimPanel;
	// Use this for initialization
	void Start () {
		// The loaded value is lowered by one because Start's GorevBitir adds it back. A saved 3
		// becomes 2 and then 3, and a missing or 0 key becomes -1 and then 0.
		suankigorev = PlayerPrefs.GetInt("SuankiGorev");

		if(suankigorev == 0)
			suankigorev = -1;
		else
			suankigorev = suankigorev -1;

		for(int i = 0; i<gorevler.Count;i++){
			GameObject item =  Instantiate(gorevObj) as GameObject;
			item.transform.parent = gorevParent.transform;
			gorevObj.transform.localScale = Vector3.one;
			item.GetComponent<GorevObje>().gorev = gorevler[i];
			// GorevBitir runs only after the last row exists, so with an empty gorevler it never
			// runs.
			if(i == gorevler.Count-1){
				GorevBitir();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GorevBitir(){
		suankigorev++;
		bildirimPanel.GetComponent<Animator>().SetTrigger("Goster");
		Denetle();
	}

	public void Denetle(){
		// Denetle finds rows by child position, so child i must be row i. The height is rebuilt as
		// 135 per shown row: suankigorev 2 gives 810 by 405.
		gorevParent.GetComponent<RectTransform>().sizeDelta = new Vector2(810,0);
		for(int i = 0; i<gorevler.Count;i++){
			if(i <= suankigorev ){
				if(i< suankigorev){
					gorevParent.transform.GetChild(i).gameObject.SetActive(true);
					gorevParent.transform.GetChild(i).gameObject.GetComponent<GorevObje>().bitti = true;
				}

				gorevParent.transform.GetChild(i).gameObject.SetActive(true);
				gorevParent.transform.GetChild(i).transform.localScale = Vector3.one;
				gorevParent.GetComponent<RectTransform>().sizeDelta = gorevParent.GetComponent<RectTransform>().sizeDelta + new Vector2(0,135);
			}
			else{
				gorevParent.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	public void gorevKaydet(){
		 PlayerPrefs.SetInt("SuankiGorev", suankigorev);

	}

	public void kayitlariSil(){
		PlayerPrefs.DeleteKey("SuankiGorev");
	}
}
