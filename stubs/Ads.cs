// Stand-ins for the ad services, each call a line on standard output, and the tweening and touch
// libraries' namespaces.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdSize { MediumRectangle }

	public enum AdPosition { BottomLeft }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new();
		}
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd(string adUnitId) { }

		/// <summary>
		/// Loads at once here, so IsLoaded is true right after; the Google Mobile Ads class loads
		/// over the network and reports success later.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Console.WriteLine("AdMob: interstitial loaded");
		}

		public bool IsLoaded() => loaded;
		public void Destroy() { }

		public void Show()
		{
			loaded = false;
			Console.WriteLine("AdMob: interstitial shown");
		}
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize size, AdPosition position) { }
		public void LoadAd(AdRequest request) => Console.WriteLine("AdMob: banner shown");
		public void Destroy() => Console.WriteLine("AdMob: banner destroyed");
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new();
	}

	public static class Chartboost
	{
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static void setAutoCacheAds(bool autoCache) => Console.WriteLine("Chartboost: auto cache " + autoCache);
		public static void cacheRewardedVideo(CBLocation location) => Console.WriteLine("Chartboost: rewarded video cached");
		public static void cacheInterstitial(CBLocation location) => Console.WriteLine("Chartboost: interstitial cached");
		public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost: interstitial shown");

		// Stands for a video watched to the end.
		public static void showRewardedVideo(CBLocation location)
		{
			Console.WriteLine("Chartboost: rewarded video watched");
			didCompleteRewardedVideo?.Invoke(location, 1);
		}
	}
}

namespace DG.Tweening { }

namespace TouchScript { }

namespace TouchScript.Gestures { }
