/*
 * Spawns sticks as its own children at a fixed interval while the game manager reports a round in
 * play. It stops once the level's stick count from BfLevelManager has been spawned. Its target
 * counts spawns, while BfGameManager.target counts kills.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyGenerator : MonoBehaviour {
	
	public GameObject stickPrefab;
	public List<GameObject> enemyList;
	public float timeBetween;
	private float chrono;
	
	public int level;
	public int target;
	public bool levelOver;

	private BfGameManager manager;
	
	// Use this for initialization
	void Start () {
		manager = GetComponent<BfGameManager>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space))
		{
			clearList(level);
		}
		
		if(manager.isGame)
		{
			generate();
		}
		
		
	}
	
	void generate()
	{
		if(target < GetComponent<BfLevelManager>().stickList[level-1])
		{
			chrono += Time.deltaTime;
			if(chrono >= timeBetween)
			{
				createEnemy();
				chrono = 0;
			}
		}
	}
	
	void createEnemy()
	{
		GameObject stickOb = Instantiate(stickPrefab) as GameObject;
		float sp = stickOb.GetComponent<StickBehavior>().speed;
		// Speed bonus by level band: +2 on 6–9, +3 on 11–14, +4 on 16 and +5 from 18; levels 1–5,
		// 10, 15 and 17 get none. A random 0–2 is added afterwards.
		if(level > 5 && level < 10)
		{
			sp += 2;
		}
		else if(level > 10 && level < 15)
		{
			sp += 3;
		}
		else if(level > 15 && level < 17)
		{
			sp += 4;
		}
		else if(level > 17)
		{
			sp += 5;
		}
		
		sp += Random.Range(0f,2f);
		stickOb.GetComponent<StickBehavior>().speed = sp;
		// Parenting here lets clearList remove every spawned stick.
		stickOb.transform.parent = transform;
		target ++;
	}
	
	public void clearList(int i)
	{
		level = i;
		
		foreach (Transform child in transform) 
		{
   			Destroy(child.gameObject);
		}
		
		// Levels 11–14 spawn slowest, every 1.5 s. Every level outside the listed bands, including
		// 1–5, 10, 15 and 17 on, uses 0.75 s.
		if(level > 5 && level < 10)
		{
			timeBetween = 1;
		}
		else if(level > 10 && level < 15)
		{
			timeBetween = 1.5f;
		}
		else if(level > 15 && level < 17)
		{
			timeBetween = 1;
		}
		else
		{
			timeBetween = 0.75f;
		}
		
		target = 0;
	}
}
