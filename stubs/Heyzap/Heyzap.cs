// Stand-in of the Heyzap ad service, written from its callers here: no network and no ads; it records
// whether it was started, whether and where a banner shows and how many interstitials were shown.
namespace Heyzap
{
    public class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static bool started;
        public static void Start(string publisherId, int options) { started = true; }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_TOP = "top";
        public string Position;
    }

    public class HZBannerAd
    {
        /// <summary>Where the banner shows, or null while it is hidden.</summary>
        public static string shownAt;
        public static void ShowWithOptions(HZBannerShowOptions showOptions) { shownAt = showOptions.Position; }
        public static void Hide() { shownAt = null; }
    }

    public class HZInterstitialAd
    {
        public static int shown;
        public static void Show() { shown++; }
    }
}
