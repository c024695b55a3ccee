/*
 * Locks or unlocks one level button from the saved best level, and on click starts its level
 * through BfLevelManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class BfLevelButton : MonoBehaviour {
	
	public int index;
	public BfLevelManager manager;
	public Text childText;
	public bool isLocked;
	
	void Awake () {
		
	}
	
	void Start()
	{
		GetComponent<Button>().onClick.AddListener(()=>{startLevel();});
	}
	
	private void startLevel()
	{
		manager.startLevel(index);
	}
	
	/// <summary>
	/// Checked on every enable, so reopening the level panel shows new unlocks, and level 1 is
	/// never locked. With a stored best of 3, buttons 1 to 3 are playable.
	/// </summary>
	void OnEnable () {
		if(index > 1)
		{
			if(index > PlayerPrefs.GetInt("BfBestLevel"))
			{
				isLocked = true;
				
			}
			else
			{
				isLocked = false;
			}
			
			if(!isLocked)
			{
				childText.text = index.ToString();
				GetComponent<Button>().interactable = true;
			}
			else
			{
				childText.text = string.Empty;
				GetComponent<Button>().interactable = false;
			}
		}
		
	}
}
