using UnityEngine;

/// <summary>
/// Sends ad requests by name to other scene objects and keeps no ad state itself.
/// </summary>
public class AdsCaller : MonoBehaviour {//Handles Ads

	//This is what I call to show Chartboost
	public void ShowChartBoost(){
		GameObject.Find ("ChartboostPersistentObject").BroadcastMessage ("ShowChartboostAd");
	}

	//Play and then chartboost
	public void ShowChartBoostOnExit(){
		Debug.Log("exit game tapped");
		// The exit ad is requested first and Quit runs 3 seconds later, which gives the ad that
		// long to appear.
		GameObject.Find ("ChartboostPersistentObject").BroadcastMessage ("ShowChartboostAd_invoked");
		// Invoke finds the method by its name string, so renaming ExitGameNow breaks the exit
		// without a compile error.
		Invoke ("ExitGameNow", 3f);
	}

	//Only called from ShowChartBoostOnExit
	void ExitGameNow(){
		Debug.Log("Exiting the game");
		Application.Quit();
	}




	//This is what I call to show AppLovin
	public void ShowAppLovin(){
		// Players flagged 1 by a successful purchase never get this interstitial.
		if (PlayerPrefs.GetInt ("playerMadeAPurchase") == 1)
			return;
		Debug.Log ("show appLovin");
		AppLovin.ShowInterstitial();
	}


	//Shows more games button
	public void MoreGame(){
		// Only google, amazon and ios open a page; any other appstore value is just logged.
		if(PlayerPrefs.GetString("appstore") == "google")
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_googlePlay"));
		else if(PlayerPrefs.GetString("appstore") == "amazon")
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_amazon"));
		else if(PlayerPrefs.GetString("appstore") == "ios")
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_ios"));
		else
			Debug.Log(PlayerPrefs.GetString("appstore"));
	}
	
	//Rate game
	public void RateGame(){
		if(PlayerPrefs.GetString("appstore") == "google")
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_googlePlay"));
		else if(PlayerPrefs.GetString("appstore") == "amazon")
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_amazon"));
		else if(PlayerPrefs.GetString("appstore") == "ios")
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_ios"));
		else
			Debug.Log(PlayerPrefs.GetString("appstore"));
	}
}
