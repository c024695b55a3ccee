/*
 * Checks the shooter scene's Menu messages: links, scene loading, quitting, showing and hiding
 * objects, sound toggling, ads and purchases. The appstore pref selects the build's store, and
 * with it which links open and which ads and billing set up. Store and Pref save prefs before the
 * next Start or load. Results come from PlayerPrefs, engine state and printed text, which Run
 * returns per call and Output holds for the whole test.
 */
using UnityEngine;
using Xunit;

public class MenuTests : HostTest {
	static void Store(string store) {
		PlayerPrefs.SetString("appstore", store);
		PlayerPrefs.Save();
	}

	[Fact]
	public void LinksOpenTheAddressOfTheBuildsStore() {
		Start("shooter");
		// With appstore "google", the more-games and rate links come from prefs ending in
		// _googlePlay. An unknown promotion name prints an error and falls back to the rate link.
		Run("pref appstore google", "pref moreGamesPage_googlePlay https://more.example/google", "pref rateGameLink_googlePlay https://rate.example/google");
		Assert.Contains("OpenURL https://more.example/google", Run("send Menu MoreGame"));
		Assert.Contains("OpenURL https://rate.example/google", Run("send Menu RateGame"));
		Assert.Contains("OpenURL http://ad.apps.fm/PROMO_LINK_ID_2_GOOGLE", Run("send Menu OpenGamePromotion sniper"));
		string unknown = Run("send Menu OpenGamePromotion other");
		Assert.Contains("name can't be found", unknown);
		Assert.Contains("OpenURL https://rate.example/google", unknown);
		Assert.Contains("OpenURL https://page.example", Run("send Menu OpenURL https://page.example"));
		Run("pref appstore");
		// When appstore is given no value, both calls open nothing.
		Assert.DoesNotContain("OpenURL", Run("send Menu MoreGame", "send Menu RateGame"));
	}

	[Fact]
	public void LoadSceneBuildsTheNamedSceneOrReloadsThisOneKeepingThePersistentObjects() {
		Start("shooter");
		GameObject iap = GameObject.Find("IAPPersistentObject");
		Run("send Menu LoadScene climber");
		// Loading climber makes it level 1 and removes the shooter's scene objects. Reloading
		// "this" builds a new GameManager but keeps the single IAP object without making a second
		// copy.
		Assert.Equal(1, Application.loadedLevel);
		GameObject manager = GameObject.Find("GameManager");
		Assert.NotNull(manager.GetComponent<RpGameManager>());
		Assert.Null(GameObject.Find("TheGirl"));
		Run("send Menu LoadScene this");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotSame(manager, GameObject.Find("GameManager"));
		Assert.Same(iap, GameObject.Find("IAPPersistentObject"));
		Assert.Single(Engine.Objects, g => g.name == "IAPPersistentObject");
	}

	[Fact]
	public void ExitShowsTheChartboostAdThenQuitsAfterTheDelay() {
		Start("shooter");
		// The ad shows at once and the quit follows between 2.8 and 3.1 s later, whereas ExitGame
		// quits with no delay.
		Assert.Contains("Chartboost: interstitial", Run("send Menu exitAndChartboost", "wait 2.8"));
		Assert.False(Engine.quit);
		Assert.Contains("Application.Quit", Run("wait 0.3"));
		Assert.True(Engine.quit);
		Start("shooter");
		Run("send Menu ExitGame");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ObjectsAreShownAndHiddenAndSoundsToggle() {
		Start("shooter");
		Run("send Menu setObjectOn levelPanel");
		Assert.True(Named("levelPanel").activeSelf);
		Run("send Menu setObjectOff levelPanel");
		Assert.False(Named("levelPanel").activeSelf);
		Run("send Menu setSounds");
		// Starting from fresh prefs, the first toggle turns sounds on (1) and the second turns
		// them off (0).
		Assert.Equal(1, PlayerPrefs.GetInt("soundsOn"));
		Run("send Menu setSounds");
		Assert.Equal(0, PlayerPrefs.GetInt("soundsOn"));
	}

	[Fact]
	public void AppLovinShowsAtSceneStartAndOnCallUnlessNoAdsOrBought() {
		Start("shooter");
		Assert.Contains("AppLovin: SDK set up with key APPLOVIN_SDK_KEY", Output);
		Assert.Equal("APPLOVIN_SDK_KEY", PlayerPrefs.GetString("appLovinSDKkey"));
		Assert.DoesNotContain("AppLovin: interstitial", Output);
		// Setup stores the SDK key in prefs, and the interstitial arrives within 0.5 s of the
		// start, not at it.
		Assert.Contains("AppLovin: interstitial shown", Run("wait 0.5"));
		Assert.Contains("AppLovin: interstitial shown", Run("send Menu ShowAppLovin"));
		Pref("playerMadeAPurchase", 1);
		Start("shooter");
		Assert.DoesNotContain("AppLovin: interstitial", Run("wait 1", "send Menu ShowAppLovin"));
		// The purchase flag is cleared first, so here the noAds store alone is what blocks setup
		// and ads.
		Pref("playerMadeAPurchase", 0);
		Store("noAds");
		string noAds = Run("load shooter", "wait 1");
		Assert.DoesNotContain("AppLovin: SDK set up", noAds);
		Assert.DoesNotContain("AppLovin: interstitial", noAds);
	}

	[Fact]
	public void TheAmazonBannerShowsOnlyInTheAmazonBuildBeforeAPurchase() {
		Store("google");
		Start("shooter");
		Assert.DoesNotContain("Amazon banner shown", Output);
		Store("amazon");
		Start("shooter");
		Assert.Contains("Amazon banner shown: BANNER_SIZE_320_50 at BANNER_PLACEMENT_BOTTOM", Output);
		Pref("playerMadeAPurchase", 1);
		// Output still holds the earlier banner line, so the check after the purchase reads only
		// the new text that Run returns.
		Assert.DoesNotContain("Amazon banner shown", Run("load shooter", "wait 0.1"));
	}

	[Fact]
	public void EachStoreIsSetUpAndAnUnpaidPurchaseFails() {
		Store("google");
		Start("shooter");
		Assert.Contains("billingSupportedEvent", Output);
		Assert.Contains("[<GoogleSkuInfo> productId: remove_ads]", Output);
		string google = Run("send Menu buyItem remove_ads");
		Assert.Contains("Google billing: purchase of remove_ads", google);
		Assert.Contains("purchaseFailedEvent", google);
		Store("amazon");
		Start("shooter");
		Assert.DoesNotContain("itemDataRequestFinishedEvent", Run("wait 4.8"));
		// On the "amazon" store, item data arrives between 4.8 and 5.1 s after start, and an
		// unpaid purchase fails and leaves the flag at 0.
		Assert.Contains("avaiable items: 1", Run("wait 0.3"));
		Assert.Contains("purchaseFailedEvent: FAILED", Run("send Menu buyItem remove_ads"));
		Assert.Equal(0, PlayerPrefs.GetInt("playerMadeAPurchase"));
	}

	[Fact]
	public void APaidPurchaseMarksThePlayerHidesBannersAndStopsAds() {
		Store("google");
		Start("shooter");
		// The next purchase succeeds; once bought, ads stay hidden and a second purchase of
		// remove_ads fails.
		GoogleIAB.payNextPurchaseForTest();
		string bought = Run("send Menu buyItem remove_ads");
		Assert.Equal(1, PlayerPrefs.GetInt("playerMadeAPurchase"));
		Assert.Contains("Amazon banner hidden", bought);
		Assert.Contains("AdMob banner destroyed", bought);
		string after = Run("send Menu ShowChartBoost", "send Menu ShowAppLovin", "send Menu buyItem remove_ads");
		Assert.DoesNotContain("interstitial shown", after);
		Assert.Contains("purchaseFailedEvent", after);
	}

	[Fact]
	public void TheChartboostAdShowsUnlessTheBuildHasNoAds() {
		Start("shooter");
		Assert.Contains("Chartboost: interstitial shown", Run("send Menu ShowChartBoost"));
		Run("pref appstore noAds");
		// Setting the appstore pref mid-test takes effect on the very next call.
		Assert.DoesNotContain("Chartboost", Run("send Menu ShowChartBoost"));
	}
}
