/*
 * Starts the ad SDK with a top banner. Once the promo click is recorded in PlayerPrefs, the promo
 * button stays hidden. Clicking it logs an analytics event, opens a store page and opens the
 * reward panel two seconds later.
 */
using UnityEngine;
using Heyzap;

public class heyzapManager : MonoBehaviour {
    public GameObject youTubeButton;
    public GameObject _odulPanel;
    public GoogleAnalyticsV4 googleAnalytics;
    void Start () {
        // Clears the stored SuankiGorev key each time this component starts.
        PlayerPrefs.DeleteKey("SuankiGorev");
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = HZBannerShowOptions.POSITION_TOP });
    }
    void Reklam()
    {
    }
    void Update () {
        if (PlayerPrefs.HasKey("Youtube"))
        {
            youTubeButton.SetActive(false);
        }
	}

    void Panel()
    {
        _odulPanel.GetComponent<EMOpenCloseMotion>().Open(true);
    }
    public void YoutubeLike()
    {
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("New Game")
            .SetEventAction("Craft Runner Clicked"));
        Invoke("Panel", 2);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.DaltaDex.CraftRunner");
        PlayerPrefs.SetInt("Youtube", 1);
    }
}
