// Stand-in for the ad service (SelteNiaAdvertiserController), compiled with the game: no banner loads,
// an interstitial shows nothing, and no video is ready unless a test's own call readies one.
public class SelteNiaAdvertiserController {
    static SelteNiaAdvertiserController _instance;
    public static SelteNiaAdvertiserController Instance {
        get {
            if (_instance == null) _instance = new SelteNiaAdvertiserController();
            return _instance;
        }
    }

    bool videoReady, videoWatched;

    public void ShowAdmobBanner() {}

    public void ShowInterstitialAd() {}

    /// <summary>Readies one video, which the player will watch to the end or skip.</summary>
    public void ReadyVideo(bool watched) {
        videoReady = true;
        videoWatched = watched;
    }

    public void ShowUnityVideoAds() {
        if (!videoReady) {
            InGameUIController.Instance.ShowPopupOps();
            return;
        }
        videoReady = false;
        InGameUIController.Instance.FinishAds(videoWatched);
    }
}
