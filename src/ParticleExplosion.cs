/*
 * Bursts partNum pixel particles in one frame once canExplode is set. Each gets one of two colours
 * at random and is parented under parent.
 */
using UnityEngine;

public class ParticleExplosion : MonoBehaviour {
	
	
	public GameObject pixPref;
	
	public GameObject parent;
	
	public float timer;
	public float exploTimer;
	
	private float chrono;
	private float exploChrono;
	
	public bool canExplode;
	
	public Color explosionColor1;
	public Color explosionColor2;
	
	public int partNum;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(canExplode)
		{
			
			for(int i = 0;i<partNum;i++)
			{
				GameObject pix = Instantiate(pixPref,transform.position,transform.rotation) as GameObject;
			
				// Integer Random.Range excludes the upper bound, so s is 0 or 1 with even odds.
				int s = Random.Range(0,2);
				if(s == 0)
					pix.GetComponent<SpriteRenderer>().color = explosionColor1;
				else
					pix.GetComponent<SpriteRenderer>().color = explosionColor2;
				pix.transform.parent = parent.transform;
			}
			// Cleared so the burst happens once each time the flag is set.
			canExplode = false;
		}
		
	}
}
