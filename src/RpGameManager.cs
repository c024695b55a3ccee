/*
 * Runs the game's screen flow and its win and lose logic. It sits on the same object as
 * RpLevelManager, RpObstacleManager, AudioSource and AdsCaller, and calls them through
 * GetComponent. A level button leads to startGame, which rebuilds the obstacle column, resets the
 * player and health bar, and sets isGame. While isGame is true, Update compares the player's
 * absolute y with the level's meter target and calls winGame once it is reached. Spike hits arrive
 * through reduceHealthScale, which calls gameOver when the bar is nearly empty. The highest
 * reached level is stored in PlayerPrefs under "RpBestLevel".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class RpGameManager : MonoBehaviour {
    public bool isGame;
    public GameObject bgPanel;
    public GameObject commonPanel;
    public GameObject menuPanel;
    public GameObject levelPanel;
    public GameObject nextLevelPanel;
    public GameObject overPanel;
    public GameObject inGamePanel;
    public GameObject tutoPanel;
    public Text scoreText;
    public Text bestText;
    public int level;
    public int bestLevel;
    public int target;
    public int amo;
    public AudioClip loseSound;
    public AudioClip winSound;
    public Transform healthBar;
    public Transform player;
    // Use this for initialization
    void Start () {
    }
    public SpriteRenderer bgSprite;
    public List<Sprite> spriteLists;
    public int lvlRand;
    public Transform grad;
    int dead;
    // Update is called once per frame
    void Update () {
        if(isGame == true)
        {
            // level is 1-based, so level 1 reads meterList[0] = 50. The cast drops the fraction,
            // so the text reads like "23/50m".
            scoreText.text = (int)Mathf.Abs(player.position.y) + "/" + GetComponent<RpLevelManager>().meterList[level - 1] + "m";
            // winGame sets isGame to false, so this check fires only once per run.
            if(Mathf.Abs(player.position.y) >= GetComponent<RpLevelManager>().meterList[level - 1])
            {
                winGame();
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
        overPanel.SetActive(false);
    }
    public void showLevelSelect()
    {
        print("shit");
        disableAllNotInGame();
        levelPanel.SetActive(true);
    }
    public void startGame(int i)
    {
        level=i;
        // Refreshes bestLevel from PlayerPrefs, so saveBest compares against the stored value
        // rather than a stale field.
        getBest();
        // level must be set first, because clearAll rebuilds the depth markers from
        // meterList[level - 1].
        GetComponent<RpObstacleManager>().clearAll();
        // lvlRand is picked before the wall is built, so the rock sprites match this run's
        // background.
        lvlRand = Random.Range(0,spriteLists.Count);
        bgSprite.sprite = spriteLists[lvlRand];
        GetComponent<RpObstacleManager>().createMountain(100);
        player.transform.position = Vector3.zero;
        healthBar.localScale = Vector3.one;
        disableAllNotInGame();
        // The tutorial panel is shown and then hidden at once by hideTuto, so play starts
        // immediately.
        tutoPanel.SetActive(true);
        levelPanel.SetActive(false);
        hideTuto();
        // grad goes 5.5 units below the target depth. For level 1, with a target of 50, it sits at
        // y = -55.5.
        grad.position = new Vector3(0, -(GetComponent<RpLevelManager>().meterList[level - 1] + 5.5f), 0);

    }
    public void hideTuto()
    {
        isGame = true;
        tutoPanel.SetActive(false);
        inGamePanel.SetActive(true);
    }
    public void gameOver()
    {
        isGame = false;
        overPanel.SetActive(true);
        inGamePanel.SetActive(false);
        GetComponent<RpObstacleManager>().clearAll();
        GetComponent<AudioSource>().PlayOneShot(loseSound);
        GetComponent<AdsCaller>().ShowChartBoost();
    }
    public void winGame()
    {
        isGame = false;
        nextLevelPanel.SetActive(true);
        inGamePanel.SetActive(false);
        // level is raised before saveBest, so finishing level N stores N+1 and unlocks the next
        // button.
        level++;
        saveBest();
    }
    
    public void nextLevel()
    {
        showLevelSelect();
    }
    void saveBest()
    {
        if( level > bestLevel)
        {
            bestLevel = level;
            print("save " + bestLevel);
            PlayerPrefs.SetInt("RpBestLevel",bestLevel);
            PlayerPrefs.Save();
        }
    }
    void getBest()
    {
        // GetInt returns 0 when the key has never been written.
        bestLevel = PlayerPrefs.GetInt("RpBestLevel");
        print("start " + bestLevel);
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

    }
    public void reduceHealthScale(float val)
    {
        // The bar shrinks only on x. startGame resets it to 1, so hits of 0.2 leave 0.8, 0.6, 0.4,
        // 0.2, and then about 0. The fifth hit falls to 0.1 or below and ends the run.
        Vector3 newscale = healthBar.localScale;
        newscale.x -= val;
        healthBar.localScale = newscale;
        if(healthBar.localScale.x <= 0.1f)
        {
            gameOver();
            return;
        }
    }
}
