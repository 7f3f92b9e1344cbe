using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Loads an interstitial ad on start and shows it when asked, once it has loaded.
/// </summary>
public class ikalnAdmobInterstitial : MonoBehaviour
{
    [SerializeField]
    private string adUnitId;

    private InterstitialAd interstitial;

    void Start()
    {
        interstitial = new InterstitialAd(adUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void showIt()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
