/*
 * Tracks a hunger value that drains over time in game mode 0 and is raised by food calls. It shows
 * the value as a fill-image bar and sets a "Low" animator flag, and ES2 loads and saves it per
 * world. When hunger nearly runs out, it broadcasts an event, sends "CanDus" with 100 and resets
 * to full.
 */
using UnityEngine;
using UnityEngine.UI;

public class AclikSistemi : MonoBehaviour {
    public Animator _amim;
    public GameObject _canObject;
    public float _aclik = 100.0f;
    /// <summary>
    /// Cleared when the warning shows; DebugSil and then Debug2 set it again 3 seconds later, so
    /// the warning and empty check run at most once per 3 s.
    /// </summary>
    private bool _uyari = true;
    public AudioClip _effect;
    public Text _debug;
    private Image _mask;

    private readonly int _yemek = Animator.StringToHash("yemek");

    void Start() {
        // With no save for the current world, the inspector value is kept.
        if (ES2.Exists(PauseGUI.worldName)) {
            if (ES2.Exists(PauseGUI.worldName + "W?tag=_aclik")) {
                _aclik = ES2.Load<float>(PauseGUI.worldName + "W?tag=_aclik");
            } else {
                _aclik = 100.0f;
                ES2.Save(_aclik, PauseGUI.worldName + "W?tag=_aclik");
            }
        }
        _mask = _canObject.GetComponent<Image>();
        _mask.fillAmount = _aclik * 0.01f;
    }

    void Update() {
        if (_aclik > 30) {
            _canObject.GetComponent<Animator>().SetBool("Low", false);
        } else {
            _canObject.GetComponent<Animator>().SetBool("Low", true);
        }

        if (mainMenuManager._gameMode == 0) {
            // Drains one point per 15 seconds, so 100 to 0 takes about 1500 s.
            _aclik -= Time.deltaTime / 15.0f;
            _aclik = Mathf.Clamp(_aclik, 0, 100.0f);
            _mask.fillAmount = _aclik * 0.01f;
        }

        if (_aclik < 22.0f && _uyari) {
            // Only reached while the warning gate is open.
            if (_aclik < 1.0f) {

                var oEvent = GameObject.FindGameObjectWithTag("eventManager");
                if (oEvent) {
                    oEvent.BroadcastMessage("SendEvent", "From Hungry", SendMessageOptions.DontRequireReceiver);
                }
                gameObject.SendMessage("CanDus", 100, SendMessageOptions.DontRequireReceiver);
                _aclik = 100.0f;
            }
            _debug.text = "You are hungry";
            Invoke("DebugSil", 2.0f);
            _uyari = false;
        }
    }

    void DebugSil() {
        _debug.text = string.Empty;
        Invoke("Debug2", 1.0f);
    }

    void Debug2() {
        _uyari = true;
    }

    void AcDus(float num) {
        _aclik -= num;
    }

    public void PastaEkle(float num) {
        GetComponent<AudioSource>().PlayOneShot(_effect);
        // Not clamped here; only the mode 0 branch of Update clamps.
        _aclik += num;
    }

    public void AcEkle(float num) {
        GetComponent<AudioSource>().PlayOneShot(_effect);
        _amim.Play(_yemek);
        _aclik += num;
    }

    public void AcKayit() {
        if (ES2.Exists(PauseGUI.worldName)) {
            ES2.Save(_aclik, PauseGUI.worldName + "W?tag=_aclik");
        }
    }
}
