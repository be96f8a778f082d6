/*
 * Equips a weapon by showing index ID in both weapon arrays and hiding the rest, and keeps a
 * shared weapon power in a static field.
 */
using UnityEngine;

public class silahlar : MonoBehaviour {
    public GameObject[] weapons;
    public GameObject[] weapons2;
    public static float _silahPower = 1;
    // Use this for initialization
    void Start () {
	
	}
    public void SetPower(float power)
    {
        _silahPower = power;
        print(power);
    }
    public void SetActiveveapon(int ID)
    {

        int i = 0;
        // Indexes both arrays by position in weapons, so weapons2 needs at least as many entries.
        foreach (GameObject silah in weapons)
        {
            if (i == ID)
            {
                weapons[i].SetActive(true);
                weapons2[i].SetActive(true);
            }
            else
            {
                weapons[i].SetActive(false);
                weapons2[i].SetActive(false);
            }
            i++;
        }

        // Every ID other than 5 or 7, including IDs outside the arrays, sets Builder._isAlet.
        if (ID == 5 || ID == 7)
        {
            _silahPower = 1;
            Builder._isAlet = false;
        }
        else
        {
            Builder._isAlet = true;

        }


    }
	// Update is called once per frame
	void Update () {
	
	}
}
