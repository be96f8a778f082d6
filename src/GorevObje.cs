/*
 * GorevItem holds one task's name, text and icon. GorevObje copies them into its UI once at Start,
 * then each frame shows bittiIcon only while bitti is set.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GorevItem{
	public string gorevismi;
	public string gorevbilgisi;
	public Sprite gorevicon;
}

public class GorevObje : MonoBehaviour {
	public GorevItem gorev;
	public Image gorevicon;
	public Text gorevismi;
	public Text gorevbilgisi;
	public bool bitti;
	public GameObject bittiIcon;

	// Use this for initialization
	void Start () {
		// gorev must be set before Start, as GorevSistemi does right after Instantiate.
		gorevicon.sprite = gorev.gorevicon;
		gorevismi.text = gorev.gorevismi;
		gorevbilgisi.text = gorev.gorevbilgisi;
	}
	
	// Update is called once per frame
	void Update () {
		if(bitti)
			bittiIcon.SetActive(true);
		else
			bittiIcon.SetActive(false);
	}
}
