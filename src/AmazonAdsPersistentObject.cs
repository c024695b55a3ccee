/*
 * Starts an Amazon banner that survives scene loads, but only when the saved store is amazon and
 * no purchase is recorded; IAPPersistentObject hides it once a purchase succeeds.
 */
using UnityEngine;

public class AmazonAdsPersistentObject : MonoBehaviour {

	//Attach to this game object


	public AmazonBannerPlacement amazonBannerPlacement = AmazonBannerPlacement.BANNER_PLACEMENT_BOTTOM;


	void Start() {
		if (PlayerPrefs.GetString("appstore") == "noAds")
			return;

		if (PlayerPrefs.GetString("appstore") != "amazon")
			return;

		if (PlayerPrefs.GetInt ("playerMadeAPurchase") == 1)
			return;

		// Reached only after all three checks pass; in every skipped case the object is unloaded
		// with its scene.
		DontDestroyOnLoad(gameObject);
		Debug.Log ("################# Amazon ads ID: "+PlayerPrefs.GetString("amazon_amazonAdsID"));

		EasyAmazonAdsManager.Init(PlayerPrefs.GetString("amazon_amazonAdsID"),
		                          AmazonBannerSize.BANNER_SIZE_320_50, amazonBannerPlacement, false, false);
		
		EasyAmazonAdsManager.isFixedSize = true;
		EasyAmazonAdsManager.ShowBanner();
	}
}
