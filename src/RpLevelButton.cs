/*
 * Shows one level-select button as locked or unlocked from the stored best level, and forwards
 * clicks to RpLevelManager.startLevel with the button's index.
 */
using UnityEngine;
using UnityEngine.UI;
public class RpLevelButton : MonoBehaviour {
    public int index;
    public RpLevelManager manager;
    public Text childText;
    public bool isLocked;
    void Awake()
    {
        // Seeding the key with 1 keeps level 1 unlocked on a first run.
        if(PlayerPrefs.GetInt("RpBestLevel")<1)
        {
            PlayerPrefs.SetInt("RpBestLevel",1);
        }
    }
    // Use this for initialization
    void Start () {
        GetComponent<Button>().onClick.AddListener(()=>{startLevel();});
    }
    void startLevel()
    {
        manager.startLevel(index);
    }
    void setup () {
        
            if(index > PlayerPrefs.GetInt("RpBestLevel")){
            isLocked = true;
        }
        else{
            isLocked = false;
        }
        if(!isLocked){
        childText.text = index.ToString();
        GetComponent<Button>().interactable = true;
        }else{
            childText.text = string.Empty;
            GetComponent<Button>().interactable = false;
        }
    }
    void OnEnable(){
        // setup is delayed because Instantiate runs OnEnable before generateButtons assigns index.
        // The check also runs again each time the panel reappears.
        Invoke("setup",0.01f);
    }
    
}
