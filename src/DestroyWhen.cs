using UnityEngine;

public class DestroyWhen : MonoBehaviour {
	
	public bool isDistance;
	public bool isTime;
	public float startDist;
	public float endDist;
	public float life;
	
	// Use this for initialization
	void Start () {
		// Destroys this object life seconds after Start.
		Invoke("destroyMe",life);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void destroyMe()
	{
		Destroy(gameObject);
	}
}
