/*
 * Builds the level-select buttons and the per-level depth targets, and hands a chosen level to
 * RpGameManager. meterList is filled once in Start, and the other scripts read it with a 1-based
 * level.
 */
using UnityEngine;
using System.Collections.Generic;

public class RpLevelManager : MonoBehaviour {
    public int totalLevel;
    public int currentLevel;
    public GameObject buttonPrefab;
    public RectTransform buttonHolder;
    public List<int> meterList;
    // Use this for initialization
    void Start()
    {
        generateButtons();
        fillLists();
    }
    void fillLists()
    {
        // Each entry is 10·i + 40 meters, capped at 200. Level 1 needs 50, level 10 needs 140, and
        // levels 16 through 20 all need 200.
        for (int i = 1; i <= 20; i++)
        {
            int val = (i * 10) + 40;
            if(val > 200)
            {
                val = 200;
            }
            meterList.Add(val);
        }
    }
    void generateButtons()
    {
        RectTransform reference = buttonPrefab.GetComponent<RectTransform>();
        Vector3 pos = reference.anchoredPosition3D;
        for(int i = 1; i <= totalLevel; i++)
        {
            GameObject go = Instantiate(buttonPrefab) as GameObject;
            RectTransform rt = go.GetComponent<RectTransform>();
            // SetParent keeps the world position by default, so the anchored position, size and
            // scale are copied from the prefab again after reparenting.
            rt.SetParent(buttonHolder);
            rt.anchoredPosition3D = pos;
            rt.sizeDelta = reference.sizeDelta;
            rt.localScale = reference.localScale;
            RpLevelButton lb = go.GetComponent<RpLevelButton>();
            lb.manager = this;
            // index is set only after Instantiate has already run the button's OnEnable, which is
            // why the button delays its own setup.
            lb.index = i;
            
            
        }
    }
    public void startLevel(int i)
    {
        GetComponent<RpGameManager>().startGame(i);
    }
}
