/*
 * Stores the inspector key, sets it on the AppLovin SDK and initialises it at scene start, then
 * shows an interstitial half a second later unless the noAds store or a recorded purchase blocks
 * it.
 */
using UnityEngine;

public class SetApplovin : MonoBehaviour {

	public string applovin_key;

	void Start () {
		if (PlayerPrefs.GetString("appstore") == "noAds")
			return;

		
		print("ze");
		PlayerPrefs.SetString("appLovinSDKkey", applovin_key);
		AppLovin.SetSdkKey(PlayerPrefs.GetString("appLovinSDKkey"));
		print("Apploving pref : "+PlayerPrefs.GetString("appLovinSDKkey"));

		AppLovin.InitializeSdk();
		Invoke("showMe", 0.5f);
	}


	void showMe(){
		if (PlayerPrefs.GetInt ("playerMadeAPurchase") == 1)
			return;
		print("calling applovin");
		AppLovin.ShowInterstitial();
	}
}
