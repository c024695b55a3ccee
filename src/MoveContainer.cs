using UnityEngine;

public class MoveContainer : MonoBehaviour {
	
	public float speed;
	public Vector3 direction;
	public Transform limit;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Moves in local space. With no limit set it never stops or gets destroyed.
		transform.Translate(direction*speed*Time.deltaTime);
		
		if(limit != null)
		{
			Vector3 pos = transform.position;
			// Destroyed once it falls below the limit's height.
			if(pos.y < limit.position.y)
			{
				Destroy(gameObject);
			}
		}
		
		
	}
}
