/*
 * Holds button callbacks that flip the saved soundsOn flag between 0 and 1, switch scenes and turn
 * objects on or off.
 */
using UnityEngine;
using System;

public class ButtonsFunctions : MonoBehaviour {



	void Start(){

	}







	public void setSounds(){
		// Any value other than 1 turns sounds on, including a missing key, which GetInt reads as
		// 0.
		if(PlayerPrefs.GetInt("soundsOn") == 1)
		{
			PlayerPrefs.SetInt("soundsOn", 0);
		}
		else
		{
			PlayerPrefs.SetInt("soundsOn",1);
		}	
	}






	public void LoadScene(string sceneName){
		// A name containing "this" anywhere reloads the current scene.
		if(sceneName.Contains("this"))
			Application.LoadLevel(Application.loadedLevel);
		else
			Application.LoadLevel(sceneName);
	}






	public void setObjectOff(GameObject obj){
		obj.SetActive(false);
	}




	public void setObjectOn(GameObject obj){
		obj.SetActive(true);
	}











	public void tryIAP(GameObject obj){
		string iapPID = string.Empty;
	}



	public void watchAdsAndContinue(){
	}
}
