/*
 * Drives one stick enemy. It spawns at a screen edge and walks toward target. On a bullet hit it
 * plays its death, adds a kill to BfGameManager and leaves splatter; touching the player ends the
 * round. The manager is found by the object name "GameManager".
 */
using UnityEngine;
using System.Collections.Generic;

public class StickBehavior : MonoBehaviour {
	
	public Vector3 target;
	public float speed;
	public bool isAlive;
	public GameObject meMoving;
	public GameObject meDead;
	private Vector2 deadForce;
	
	public List<Sprite> splatList;
	public List<AudioClip> gruntList;
	
	public List<GameObject> heartList;
	

	// Use this for initialization
	void Start () {
		Vector3 startPos = Vector3.zero;
		int random = Random.Range(0,2);
		// The same draw picks the edge: top spawns go to a corner at x ±8.5, while bottom spawns
		// can appear anywhere across the width.
		if(random == 0)
		{
			startPos.y = 3.5f;
		}
		else
		{
			startPos.y = -3.5f;
		}
		
		if(random == 0)
		{
			random = Random.Range(0,2);
			if(random == 0)
			{
				startPos.x = 8.5f;
			}
			else
			{
				startPos.x = -8.5f;
			}
		}
		else
		{
			startPos.x = Random.Range(-8.5f,8.5f);
		}
		transform.position = startPos;
		
		deadForce.x = Random.Range(100,150);
		deadForce.y = Random.Range(-70,70);
		
		// Sticks on the left are mirrored and their death push is flipped, so they are knocked
		// toward the left.
		if(transform.position.x < 0)
		{
			transform.localScale = new Vector3(-1,1,1);
			deadForce.x = -deadForce.x;
		}
		actHeart();
	}
	
	private void actHeart()
	{
		// Draws up to three distinct indices from 0 to 9. Only those below heartList.Count light a
		// heart, so with fewer than ten hearts some draws light nothing.
		int random = Random.Range(0,10);
		if(random < heartList.Count)
		{
			heartList[random].SetActive(true);
		}
		
		int random2 = Random.Range(0,10);
		while(random2 == random)
		{
			random2 = Random.Range(0,10);
		}
		if(random2 < heartList.Count)
		{
			heartList[random2].SetActive(true);
		}
		
		int random3 = Random.Range(0,10);
		while(random3 == random || random3 == random2)
		{
			random3 = Random.Range(0,10);
		}
		if(random3 < heartList.Count)
		{
			heartList[random3].SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isAlive)
		{
			transform.position = Vector3.MoveTowards(transform.position,target,speed*Time.deltaTime);
		}
	}
	
	void killMe()
	{
		isAlive = false;
		meMoving.SetActive(false);
		meDead.SetActive(true);
		
		// Turning off the collider stops a dead stick from being hit again or ending the round.
		collider2D.enabled = false;
		rigidbody2D.AddForce(deadForce);
		
		createSplatter();
		
		// Zeroes the knock-back velocity after a quarter second, so the dead body stops after a
		// short slide.
		Invoke("setVelocityToZero",0.25f);
		
		GameObject.Find("GameManager").GetComponent<BfGameManager>().target++;
		
		GetComponent<AudioSource>().PlayOneShot(gruntList[Random.Range(0,gruntList.Count)],0.5f);
		
		foreach (GameObject heart in heartList) 
		{
   			heart.SetActive(false);
		}
	}
	
	void setVelocityToZero()
	{
		rigidbody2D.velocity = Vector2.zero;
	}
	
	
	void createSplatter()
	{
		// The loop bound is drawn again on each pass, so the number of splats varies from call to
		// call.
		for(int i=0;i<Random.Range(2,5);i++)
		{
			GameObject splat = new GameObject();
			
			splat.AddComponent<SpriteRenderer>();
			splat.GetComponent<SpriteRenderer>().sprite = splatList[Random.Range(0,splatList.Count)];
			splat.GetComponent<SpriteRenderer>().sortingOrder = -1;
			splat.transform.position = transform.position;
			// Parented to the stick so the splats move with it and are removed when it is
			// destroyed.
			splat.transform.parent = transform;
			Vector3 ps = Vector3.zero;
			ps.x = ps.y = ps.z = Random.Range(0.5f,1.5f);
			splat.transform.localScale = ps;
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
		
		if(coll.name.Contains("bullet"))
				killMe();
		else if(coll.name.Contains("TheGirl"))
			GameObject.Find("GameManager").GetComponent<BfGameManager>().gameOver();
		
    }
	
}
