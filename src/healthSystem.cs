/*
 * Keeps the player's health in _can, clamped to 0–100. CanDus, Bogulma and Patlama lower it, and
 * it regenerates each frame. The damage methods share _canShake, which lets only one hit reaction
 * run until AnimStop re-arms it. Dropping below 1 sets the static _isDeath, opens the death panel
 * and schedules Restart 5 s later. Health is loaded and saved per world under keys built from
 * PauseGUI.worldName.
 */
using UnityEngine;
using ControlFreak2;

public class healthSystem : MonoBehaviour {
    public float _can = 100;
    private bool _canShake = true;
    private int _kalp;
    /// <summary>
    /// Static, so other scripts see the same death state; Restart is what clears it.
    /// </summary>
    public static bool _isDeath = false;
    private float _canSayac;
    public float _sayacSure = 100;
    public GameObject _canObject;
    public Animator _anim;
    readonly int _damageID = Animator.StringToHash("damage");
    readonly int _attackID = Animator.StringToHash("attackAnim");
    readonly int _deathID = Animator.StringToHash("death");
    readonly int _bekleID = Animator.StringToHash("bekle");


    public Animator _blood;
    private CharacterMotorSwimming swimmingMotor;
    public GameObject _deathPanel;
    public UnityEngine.UI.Text _sayac;
    Vector3 _startPos;
    public GameObject _bogulmaParticle;
    UnityEngine.UI.Image _mask;
    UnityStandardAssets.ImageEffects.BlurOptimized _blur;
    AclikSistemi ac;
    private void Start()
    {
        ac = GetComponent<AclikSistemi>();
        _startPos = transform.position;
        swimmingMotor = GetComponent<CharacterMotorSwimming>();
        _blur = Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
        _mask = _canObject.GetComponent<UnityEngine.UI.Image>();
        // Health is restored only when the world's save file exists. If the file exists but lacks
        // this tag, the current value is written. Nothing is saved for a world without a file.
        if (ES2.Exists(PauseGUI.worldName))
        {
            if (ES2.Exists(PauseGUI.worldName + "W?tag=_can"))
            {
                _can = ES2.Load<float>(PauseGUI.worldName + "W?tag=_can");
            }
            else
            {
                ES2.Save(_can, PauseGUI.worldName + "W?tag=_can");
            }
        }
        // The bar fills as a fraction: health 75 gives fillAmount 0.75.
        _mask.fillAmount = _can * 0.01f;
    }
    // Update is called once per frame
    void Update () {

        // The heart UI switches to its low state at 30 health or below.
        if (_can > 30)
        {
            _canObject.GetComponent<Animator>().SetBool("Low", false);
        }
        else
        {
            _canObject.GetComponent<Animator>().SetBool("Low", true);
        }

        // Game mode 1 pins health at full every frame.
        if (mainMenuManager._gameMode == 1)
        {
            _can = 100;
        }

        if (_isDeath)
        {
            _sayacSure -= Time.deltaTime;
            _sayac.text = Mathf.CeilToInt(_sayacSure).ToString();
        }
        else
        {
            // Starting at 5, the ceiling shows "5" for the first second, down to "1" in the last.
            _sayacSure = 5f;
            _sayac.text = "5";
        }


        // While drowning, 0.3 health is lost per frame, so the rate depends on frame rate. The
        // blur, close fog and particles switch on once and switch back off, with distant fog, when
        // drowning ends.
        if (swimmingMotor.IsBogulma())
        {
            Bogulma(0.3f);

            if (!_blur.enabled)
            {
                _blur.enabled = true;
                RenderSettings.fogStartDistance = 10;
                RenderSettings.fogEndDistance = 50;
                _bogulmaParticle.SetActive(true);
            }
        }
        else if (_blur.enabled)
        {
            _blur.enabled = false;
            RenderSettings.fogStartDistance = 125;
            RenderSettings.fogEndDistance = 150;
            _bogulmaParticle.SetActive(false);
        }

        //%1 regenerate
        _can += Time.deltaTime;
        // Regeneration adds one point per second before clamping.
        _can = Mathf.Clamp(_can, 0, 100);
        _mask.fillAmount = _can * 0.01f;
        if (_isDeath)
        {
            // Regeneration continues during death, so health passes 1 after about a second and the
            // death animation stops being requested.
            if (_can < 1)
            {
                _anim.Play(_deathID);
            }
        }
    }


    /// <summary>
    /// The first hit while _canShake is set shows blood (only for positive num) and the reaction
    /// animation. Later hits only lower health until AnimStop runs 0.35 s later.
    /// </summary>
    void CanDus(float num)
    {
        _can -= num;
        _can = Mathf.Clamp(_can, 0, 100);
        // Health of exactly 1 after a hit matches neither branch, so there is no reaction and no
        // death.
        if (_canShake && _can > 1 && !_isDeath)
        {

            if (num > 0)
            {
                _blood.SetBool(_damageID, true);
            }
            _anim.Play(_attackID);
            Invoke("AnimStop", 0.35f);
            _canShake = false;
        }
        else if (!_isDeath && _can < 1)
        {
            GameObject eventManager = GameObject.FindGameObjectWithTag("eventManager");
            if (eventManager)
            {
                eventManager.BroadcastMessage("SendEvent", "Me", SendMessageOptions.DontRequireReceiver);
            }
            
            _deathPanel.GetComponent<EMOpenCloseMotion>().Open(true);
            Invoke("Restart", 5);
            _blood.SetBool(_damageID, true);
            Invoke("AnimStop", 0.35f);
            _isDeath = true;
        }
        _mask.fillAmount = _can * 0.01f;
    }
    void Bogulma(float num)
    {
        _can -= num;
        _can = Mathf.Clamp(_can, 0, 100);
        if (_canShake && _can > 1 && !_isDeath)
        {
            Invoke("BogulStop", 0.35f);
            _canShake = false;
        }
        else if (!_isDeath && _can < 1)
        {
            _deathPanel.GetComponent<EMOpenCloseMotion>().Open(true);
            Invoke("Restart", 5);
            _blood.SetBool(_damageID, true);
            Invoke("AnimStop", 0.35f);
            _isDeath = true;
        }
        _mask.fillAmount = _can * 0.01f;
    }
    /// <summary>
    /// Works like CanDus but without the hit animation, with a 0.15 s recovery, and with the blood
    /// flag held for 8 s on death.
    /// </summary>
    void Patlama(float num)
    {
        _can -= num;
        _can = Mathf.Clamp(_can, 0, 100);
        if (_canShake && _can > 1 && !_isDeath)
        {
            if (num > 0)
            {
                _blood.SetBool(_damageID, true);
            }
            Invoke("AnimStop", 0.15f);
            _canShake = false;
        }
        else if (!_isDeath && _can < 1)
        {
            _deathPanel.GetComponent<EMOpenCloseMotion>().Open(true);
            Invoke("Restart", 5);
            _isDeath = true;
            _blood.SetBool(_damageID, true);
            Invoke("AnimStop", 8);
        }
        _mask.fillAmount = _can * 0.01f;
    }
    /// <summary>
    /// After the ad and panel close, resets rotation, health and the death flag, then moves the
    /// player to the position saved for this world, or else to the object tagged "pos". With
    /// neither, the player stays where it died.
    /// </summary>
    void Restart()
    {
        Heyzap.HZInterstitialAd.Show();
        _deathPanel.GetComponent<EMOpenCloseMotion>().Close(true);
        _anim.transform.localEulerAngles = Vector3.zero;
        _can = 100;
        _isDeath = false;
        _anim.Play(_bekleID);

        string world = PauseGUI.worldName;
        if (ES2.Exists(world + "W?tag=_position"))
        {
            Vector3 myPos = ES2.Load<Vector3>(world + "W?tag=_position");
            print(myPos);
            transform.position = myPos;
        }
        else
        {
            GameObject startPoint = GameObject.FindGameObjectWithTag("pos");
            if (startPoint)
            {
                // Teleport the protagonist to the start position
                transform.position = startPoint.transform.position;
                transform.rotation = startPoint.transform.rotation;
            }
        }
    }
    /// <summary>
    /// Ends a hit reaction by clearing blood, returning to idle and re-allowing the next reaction.
    /// </summary>
    void AnimStop()
    {
        _blood.SetBool(_damageID, false);
        _anim.Play(_bekleID);
        _canShake = true;
    }
    void BogulStop()
    {

    }
    void CanEkle(float num)
    {
        _can += num;
        _can = Mathf.Clamp(_can, 0, 100);
        _mask.fillAmount = _can * 0.01f;
    }
    /// <summary>
    /// Saves only when the world's save file already exists, the same condition Start uses for
    /// loading.
    /// </summary>
    public void CanKayit()
    {
        if (ES2.Exists(PauseGUI.worldName))
        {
            ES2.Save(_can, PauseGUI.worldName + "W?tag=_can");
        }
    }
}
