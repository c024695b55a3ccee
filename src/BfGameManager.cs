/*
 * Runs one round of the shooting game and the menus around it. It switches UI panels and holds the
 * round state that other scripts share. Sticks raise target when shot and the shooter lowers amo,
 * while the spawner and the shooter both act only while isGame is true. Update compares kills with
 * the level's required count from BfLevelManager, read at index level-1, and calls levelComplete
 * once it is reached. The best level reached is kept in PlayerPrefs under "BfBestLevel", which
 * BfLevelButton reads to unlock buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class BfGameManager : MonoBehaviour {
	
	public bool isGame;
	public GameObject bgPanel;
	public GameObject commonPanel;
	public GameObject menuPanel;
	public GameObject levelPanel;
	public GameObject nextLevelPanel;
	public GameObject overPanel;
	public GameObject inGamePanel;
	public GameObject tutoPanel;
	public Text targetText;
	public Text amoText;
	
	public int level;
	public int bestLevel;
	/// <summary>
	/// Sticks killed this round; within this file it is set back to 0 only in resetStuff.
	/// </summary>
	public int target;
	public int amo;

	public AudioClip loseSound;
	public AudioClip winSound;

	/// <summary>
	/// Game overs since the last ad call, kept only in memory and never saved.
	/// </summary>
	private int dead;
	
	
	// Use this for initialization
	void Start () {
		level = 1;
		getBest();
	}
	
	// Update is called once per frame
	void Update () {
		if(isGame)
		{
			// Shows kills against the required count, e.g. "3/5" on level 1, where stickList holds
			// 4 + 1*1/4 + 1 = 5.
			targetText.text = target+"/"+GetComponent<BfLevelManager>().stickList[level-1];
			amoText.text = amo+"/"+GetComponent<BfLevelManager>().amoList[level-1];
			
			if(target >= GetComponent<BfLevelManager>().stickList[level-1])
			{
				levelComplete();
			}
		}

	}
	
	public void disableAllNotInGame()
	{
		bgPanel.SetActive(false);
		commonPanel.SetActive(false);
		menuPanel.SetActive(false);
		levelPanel.SetActive(false);
		nextLevelPanel.SetActive(false);
	}
	
	public void showLevelSelect()
	{
		disableAllNotInGame();
		levelPanel.SetActive(true);
	}
	
	public void startGame(int i)
	{
		level = i;
		getBest();
		
		GetComponent<EnemyGenerator>().clearList(level);
		levelPanel.SetActive(false);
		nextLevelPanel.SetActive(false);
		
		amo = GetComponent<BfLevelManager>().amoList[level-1];
		
		
		// Levels 1 to 3 show the tutorial first and leave isGame false until hideTuto starts the
		// round.
		if(level > 3)
		{
			isGame = true;
			inGamePanel.SetActive(true);
		}
		else
		{
			tutoPanel.SetActive(true);
		}
		
	}
	
	public void hideTuto()
	{
		isGame = true;
		tutoPanel.SetActive(false);
		inGamePanel.SetActive(true);
	}
	
	public void levelComplete()
	{
		// Level is raised before the save, so the stored best is the next level, and that unlocks
		// its button. After the last level it stays, as the lists hold no level past it.
		if(level < GetComponent<BfLevelManager>().amoList.Count) level ++;
		saveBest();
		isGame = false;
		nextLevelPanel.SetActive(true);
		inGamePanel.SetActive(false);
		
		// Receives the already raised level, so the spawn interval is set for the next level.
		GetComponent<EnemyGenerator>().clearList(level);
		GetComponent<AudioSource>().PlayOneShot(winSound);
	}
	
	public void gameOver()
	{
		overPanel.SetActive(true);
		inGamePanel.SetActive(false);
		isGame = false;
		
		GetComponent<EnemyGenerator>().clearList(level);
		GetComponent<AudioSource>().PlayOneShot(loseSound);
		
		dead++;
		// Every third game over resets the count, and the ad call is skipped once the purchase
		// flag is 1.
		if(dead >= 3)
		{
			//si le joueur a déjà acheté pro, alors
			dead=0;
			print("chartboost");
			if (PlayerPrefs.GetInt ("playerMadeAPurchase") == 1) return;
			GetComponent<AdsCaller>().ShowChartBoost();
		}
	}
	
	public void nextLevel()
	{
		goToLevels();
	}
	
	public void restartLevel()
	{
		getBest();
		overPanel.SetActive(false);
		inGamePanel.SetActive(true);
		isGame = true;
		
		resetStuff();
	}
	
	private void resetStuff()
	{
		
		amo = GetComponent<BfLevelManager>().amoList[level-1];
		target = 0;
		
		GetComponent<EnemyGenerator>().clearList(level);
	}
	
	void saveBest()
	{
		if(level > bestLevel)
		{
			bestLevel = level;
			print("save "+bestLevel);
			PlayerPrefs.SetInt("BfBestLevel",bestLevel);
			PlayerPrefs.Save();
		}
	}
	
	void getBest()
	{
		// GetInt returns 0 when nothing is saved, so on a first run no button past level 1 is
		// unlocked.
		bestLevel = PlayerPrefs.GetInt("BfBestLevel");
		print("start "+bestLevel);
	}
	
	public void goToMain()
	{
		getBest();
		
		isGame = false;
		inGamePanel.SetActive(false);
		levelPanel.SetActive(false);
		nextLevelPanel.SetActive(false);
		overPanel.SetActive(false);
		
		bgPanel.SetActive(true);
		commonPanel.SetActive(true);
		menuPanel.SetActive(true);
		
		resetStuff();
	}
	
	public void goToLevels()
	{
		getBest();
		
		isGame = false;
		inGamePanel.SetActive(false);
		levelPanel.SetActive(true);
		nextLevelPanel.SetActive(false);
		overPanel.SetActive(false);
		
		bgPanel.SetActive(false);
		commonPanel.SetActive(false);
		menuPanel.SetActive(false);
		
		resetStuff();
	}
}
