/*
 * GoLeft and GoRight step index within haritaListe's bounds, and Update keeps only the map at
 * index active. The array must not be empty.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
	public GameObject[] haritaListe;
	public int index;

    public void GoLeft()
	{
		if(index > 0)
			index--;
	}

	public void GoRight()
	{
		if(index < haritaListe.Length-1)
			index++;
	}

    void Update()
    {
        foreach (GameObject a in haritaListe)
        {
            if (haritaListe[index] == a)
            {
                a.SetActive(true);
            }
            else
            {
                a.SetActive(false);
            }
        }
    }
}
