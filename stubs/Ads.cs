// Stand-in for the ad networks (Google Mobile Ads and StartApp): a request or load makes an ad
// ready, showing one prints a line and uses it up. Nothing is fetched or shown.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class InterstitialAd {
		public bool loaded = true;
		public bool IsLoaded() { return loaded; }
	}

	public class BannerView {
		public void Show() { Console.WriteLine("AdMob banner shown"); }
	}
}

public class GoogleMobileAdsScript : MonoBehaviour {
	public InterstitialAd interstitial;
	public BannerView bannerView;

	public void RequestInterstitial() { interstitial = new InterstitialAd(); }
	public void RequestBanner() { bannerView = new BannerView(); }

	public void ShowInterstitial() {
		Console.WriteLine("AdMob interstitial shown");
		interstitial.loaded = false;
	}
}

public class StartAppAds : MonoBehaviour {
	public bool loaded;

	public void loadAd() { loaded = true; }
	public bool isAdLoaded() { return loaded; }

	public void showAd() {
		Console.WriteLine("StartApp ad shown");
		loaded = false;
	}
}
