// Stand-ins for the ad SDKs (AppLovin, Chartboost, the Amazon and AdMob banners), not the SDKs
// themselves: they print what they would show.
using UnityEngine;

public enum AmazonBannerSize { BANNER_SIZE_320_50 }

public enum AmazonBannerPlacement { BANNER_PLACEMENT_BOTTOM }

public static class EasyAmazonAdsManager {
	static string appKey;
	static AmazonBannerSize size;
	static AmazonBannerPlacement placement;
	public static bool isFixedSize;

	public static void Init(string key, AmazonBannerSize bannerSize, AmazonBannerPlacement bannerPlacement, bool testMode, bool logging) {
		appKey = key;
		size = bannerSize;
		placement = bannerPlacement;
	}

	public static void ShowBanner() { Debug.Log("Amazon banner shown: " + size + " at " + placement + ", app key " + appKey); }
	public static void HideBanner() { Debug.Log("Amazon banner hidden"); }
}

public static class AdMobAndroid {
	public static void destroyBanner() { Debug.Log("AdMob banner destroyed"); }
}

public static class AppLovin {
	static string sdkKey;
	static bool ready;

	public static void SetSdkKey(string key) { sdkKey = key; }

	public static void InitializeSdk() {
		ready = true;
		Debug.Log("AppLovin: SDK set up with key " + sdkKey);
	}

	public static void ShowInterstitial() { Debug.Log(ready ? "AppLovin: interstitial shown" : "AppLovin: SDK not set up, no interstitial"); }
}

public static class Chartboost {
	public static void showInterstitial(string location) { Debug.Log("Chartboost: interstitial shown at " + location); }
}
