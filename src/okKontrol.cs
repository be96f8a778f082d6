/*
 * Bow control. After Fire1 has been held for 1 s, the draw starts timing in _sure. While held,
 * building is disabled through Builder._isAvaible; on release it is re-enabled, the FOV eases back
 * toward 60 and the draw resets.
 */
using UnityEngine;
using ControlFreak2;

public class okKontrol : MonoBehaviour {
    Animator _anim;
    float _speed;
    public GameObject _arrow;
    bool _setZoom;
    float _sure;
    public Transform okPoint;
    public GameObject okObje;
    GameObject okCopy;
	// Use this for initialization
	void Start () {
        _anim = GetComponent<Animator>();
        _anim.Play("idle");
	}
	
    private bool _firlat;
    bool _open = true;
    public static bool _onFocus = false;
    float _waitTime = 1;
    // Update is called once per frame
	void Update () {
	    if (CF2Input.GetButton("Fire1"))
        {
            _waitTime -= Time.deltaTime;
            // Example: a 2.5 s hold spends 1 s here, then _sure reaches about 1.5, which fires on
            // release. A 1.6 s hold leaves _sure near 0.6 and cancels.
            if (_waitTime <= 0)
            {
                _firlat = true;
                _anim.SetBool("birak", false);
                _sure += Time.deltaTime;
                // The zoom moves only during a 0.2 s window of the draw, so the FOV eases partway
                // toward 48.
                if (_sure > 0.7f && _sure < 0.9f)
                {
                    Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 48, Time.deltaTime * 10);
                    okKontrol._onFocus = true;
                }
                _arrow.SetActive(true);
                Debug.Log(_sure);
                // The pull animation starts only when neither axis exceeds 0.1; negative values
                // pass.
                if (CF2Input.GetAxis("Vertical") <= 0.1f && CF2Input.GetAxis("Horizontal") <= 0.1f)
                {
                    _anim.SetBool("cek", true);
                }
                _anim.SetBool("vazgec", false);

            }
            Builder._isAvaible = false;
        }
        else
        {
            // Resetting here makes every new press wait a full second again.
            _waitTime = 1f;
            // A draw shorter than 1 s cancels without firing and puts the arrow away. The cancel
            // animation plays only if the draw lasted more than 0.1 s.
            if (_firlat && _sure >= 1)
            {
                okFirlat();
                _firlat = false;
                _arrow.SetActive(false);
                _anim.SetBool("cek", false);
                _anim.SetBool("birak", true);
            }
            else
            {
                _firlat = false;
                _arrow.SetActive(false);
                _anim.SetBool("cek", false);
                if (_sure > 0.1f)
                {
                    _anim.SetBool("vazgec", true);
                }
            }
            okKontrol._onFocus = false;
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60, Time.deltaTime * 25);
            _sure = 0;
            Builder._isAvaible = true;
        }
	}

    public void SetZoom()
    {
        _setZoom = !_setZoom;
    }

    /// <summary>
    /// The copy takes the camera's rotation and is made non-kinematic so its ok script can push it.
    /// </summary>
    void okFirlat()
    {
        okCopy = (GameObject)Instantiate(okObje, okPoint.transform.position, Camera.main.transform.rotation);
        okCopy.GetComponent<ok>().enabled = true;
        okCopy.GetComponent<Rigidbody>().isKinematic = false;
    }
}
