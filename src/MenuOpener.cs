/*
 * SetMenu toggles a menu. Opening shows a top Heyzap banner, completes task 0 when it is current,
 * and makes every canvas group visible and clickable; closing hides the banner and the groups.
 */
using UnityEngine;

public class MenuOpener : MonoBehaviour
{
    public CanvasGroup[] _canvases;
    private bool _isOpen = false;
    GorevSistemi gs;

    void Start()
    {
        // A GorevSistemi must exist when this starts, since SetMenu dereferences gs.
        gs = FindObjectOfType<GorevSistemi>();
    }
    void Update()
    {

    }

    public void SetMenu()
    {
        _isOpen = !_isOpen;

        if (_isOpen)
        {
            Heyzap.HZBannerShowOptions so = new Heyzap.HZBannerShowOptions {
                Position = "top"
            };
            
            Heyzap.HZBannerAd.ShowWithOptions(so);
            // GorevBitir raises suankigorev, so this fires on only one opening.
            if(gs.suankigorev == 0)
                gs.GorevBitir();
            foreach (CanvasGroup _can in _canvases)
            {
                _can.alpha = 1;
                _can.interactable = true;
                _can.blocksRaycasts = true;
            }
        }
        else
        {
            Heyzap.HZBannerAd.Hide();
            foreach (CanvasGroup _can in _canvases)
            {
                _can.alpha = 0;
                _can.interactable = false;
                _can.blocksRaycasts = false;

            }
        }
    }
}
