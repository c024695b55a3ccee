/*
 * Builds the level select buttons and the per-level tables that the other scripts read at index
 * level-1.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BfLevelManager : MonoBehaviour {
	
	public int totalLevel;
	public int currentLevel;
	
	public GameObject buttonPrefab;
	public RectTransform buttonHolder;
	
	public List<int> amoList;
	public List<int> stickList;
	
	// Use this for initialization
	void Start () {
		generateButtons();
		fillLists();
	}
	
	void fillLists()
	{
		// Fills 20 levels. Integer division makes level 3 need 4 + 9/4 + 1 = 7 sticks with 9
		// bullets, so ammo is always two above the stick count.
		for(int i=1;i<=20;i++)
		{
			stickList.Add(4+((i*i)/4)+1);
			amoList.Add(4+((i*i)/4)+1+2);
		}
	}
	
	private void generateButtons()
	{
		RectTransform prefab = buttonPrefab.GetComponent<RectTransform>();
		Vector3 defaultPos = prefab.anchoredPosition3D;
		
		for(int i=1;i<=totalLevel;i++)
		{
			GameObject buttonObject = Instantiate(buttonPrefab) as GameObject;
			RectTransform currentRectTransform = buttonObject.GetComponent<RectTransform>();
			// Changing the parent can alter the copy's local layout, so position, size and scale
			// are copied from the prefab again afterwards.
			currentRectTransform.SetParent(buttonHolder);
			currentRectTransform.anchoredPosition3D = defaultPos;
			currentRectTransform.sizeDelta = prefab.sizeDelta;
			currentRectTransform.localScale = prefab.localScale;
			
			BfLevelButton levelButton = buttonObject.GetComponent<BfLevelButton>();
			
			levelButton.manager = this;
			// Button indices start at 1, matching level numbers.
			levelButton.index = i;
		}
	}
	
	public void startLevel(int i)
	{
		GetComponent<BfGameManager>().startGame(i);
	}
}
