/*
 * Gathers UI button callbacks that load or reload scenes, quit, open store pages, forward
 * purchases and show a Chartboost ad before quitting. Store-dependent methods read the saved
 * appstore key on every call; an unknown value is only logged. Purchases and exit ads reach other
 * objects by name through GameObject.Find and BroadcastMessage, so those objects must be present,
 * or Find returns null and the call throws.
 */
using UnityEngine;

public class GenericButtons : MonoBehaviour {

	//OnClick methods:
	//LoadScene(sceneName);
	//ExitGame();
	//MoreGame();

	public void LoadScene(string sceneName){
		// Substring match, so any scene name containing "this" reloads the current scene instead
		// of loading that name.
		if(sceneName.Contains("this"))
			Application.LoadLevel(Application.loadedLevel);
		else
			Application.LoadLevel(sceneName);
	}



	public void ExitGame(){
		Debug.Log("Exiting the game");
		Application.Quit();
	}
	
	public void exitAndChartboost(){
		// Needs an AdsCaller on this same GameObject; that version quits after three seconds.
		GetComponent<AdsCaller>().ShowChartBoostOnExit();
	}
	 
	public void OpenURL(string url){
		Application.OpenURL(url);
	}
	
	//Shows more games button
	public void MoreGame(){
		// Comparison is case-sensitive, so a stored "Google" falls through to the log branch.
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


	public void ShowChartBoostOnExit(){
		Debug.Log("exit game tapped");
		// The quit is scheduled before the broadcast, so it still runs after two seconds even if
		// the Find below returns null and the broadcast throws.
		Invoke ("ExitGame", 2f);
		GameObject.Find ("ChartboostPersistentObject").BroadcastMessage ("ShowChartboostAd_invoked");
	}





	//This is what I call to remove ads
	public void RemoveAds(){
		Debug.Log("ad removed");
	}





	public void buyItem(string item){
		Debug.Log("from button "+item);
		// The product ID passes unchanged to IAPPersistentObject.TryToConsumeProduct, which picks
		// the store from the saved appstore key.
		GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", item.ToString());//Calls from PersistentObject
	}
	





	public void OpenGamePromotion(string name){
		// Names are tested in this order with Contains, so a name holding both "playcade" and
		// "sniper" opens the first promotion; a matched name with an unknown store opens nothing.
		if(name.Contains("playcade")){
			if(PlayerPrefs.GetString("appstore") == "google")
				Application.OpenURL("http://ad.apps.fm/PROMO_LINK_ID_1_GOOGLE");
			else if(PlayerPrefs.GetString("appstore") == "amazon")
				Application.OpenURL("http://ad.apps.fm/PROMO_LINK_ID_1_AMAZON");
			else if(PlayerPrefs.GetString("appstore") == "ios")
				Application.OpenURL("http://ad.apps.fm/PROMO_LINK_ID_1_IOS");
		}
		else if(name.Contains("sniper")){
			if(PlayerPrefs.GetString("appstore") == "google")
				Application.OpenURL("http://ad.apps.fm/PROMO_LINK_ID_2_GOOGLE");
			else if(PlayerPrefs.GetString("appstore") == "amazon")
				Application.OpenURL("http://ad.apps.fm/PROMO_LINK_ID_2_AMAZON");
			else if(PlayerPrefs.GetString("appstore") == "ios")
				Application.OpenURL("http://ad.apps.fm/PROMO_LINK_ID_2_IOS");
		}
		else if(name.Contains("escape")){
			if(PlayerPrefs.GetString("appstore") == "google")
				Application.OpenURL("http://ad.apps.fm/PROMO_LINK_ID_3_GOOGLE");
			else if(PlayerPrefs.GetString("appstore") == "amazon")
				Application.OpenURL("http://ad.apps.fm/PROMO_LINK_ID_3_AMAZON");
			else if(PlayerPrefs.GetString("appstore") == "ios")
				Application.OpenURL("http://ad.apps.fm/PROMO_LINK_ID_3_IOS");
		}
		else{
			Debug.Log("name can't be found");
			// Names that match none of the three fall back to the store's rating page.
			RateGame();
		}
	}
}
