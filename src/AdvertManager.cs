/*
 * Wraps AdMob and Chartboost ads behind a static instance assigned in Awake. Start turns on
 * Chartboost auto-caching, caches a rewarded video and an interstitial, then loads the first AdMob
 * interstitial. Showing an interstitial prefers a loaded AdMob ad and otherwise falls back to
 * Chartboost while reloading AdMob. Banners are created on demand and destroyed on hide.
 */
using GoogleMobileAds.Api;
using UnityEngine;


[ScriptOrder(-900)]
public class AdvertManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, which Unity runs before any Start in the scene, so managers calling it
    /// from their Start find it set.
    /// </summary>
    public static AdvertManager Instance;
    
    private InterstitialAd interstitial;

    private BannerView bannerView;
    private string adUnitInterId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    private string adUnitBannerId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

    void Awake()
    {
        Instance = this;
    }

    void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {
        ChartboostSDK.Chartboost.setAutoCacheAds(true);
        ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        LoadAdmobInterstitial();
    }

    //Admob
    private void LoadAdmobInterstitial()
    {
        // The previous ad is destroyed before a new one replaces it, so each reload frees the old
        // native ad.
        if (interstitial != null) interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitInterId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void ShowAdmobInterstitial()
    {
        // If the AdMob ad has not finished loading, the cached Chartboost interstitial is shown
        // instead and a fresh AdMob load starts for the next call.
        if (interstitial != null && interstitial.IsLoaded()){
            interstitial.Show();
        }else{
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
            LoadAdmobInterstitial();
        }
    }

    public void ShowAdmobBanner(){
        // Each call creates a new medium-rectangle banner at the bottom left, and only the latest
        // one is kept for HideAdmobBanner.
        bannerView = new BannerView(adUnitBannerId, AdSize.MediumRectangle, AdPosition.BottomLeft);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    public void HideAdmobBanner()
    {
        if (bannerView != null) bannerView.Destroy();
    }
}
