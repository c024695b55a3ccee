using UnityEngine;

public class ChartboostPersistentObject : MonoBehaviour {

	//Attach to this game object


	void Start() {
		DontDestroyOnLoad(gameObject);
	}


	//Called from AdsCaller
	void ShowChartboostAd() {
		if (PlayerPrefs.GetString("appstore") == "noAds")
			return;

		if (PlayerPrefs.GetInt ("playerMadeAPurchase") == 1)
			return;

		Chartboost.showInterstitial("Default");
	}

	//Called when exiting the game
	void ShowChartboostAd_invoked() {
		ShowChartboostAd();
	}
}
