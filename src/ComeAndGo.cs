/*
 * Moves the object in its local space, either back and forth along direction for targetDistance or
 * around a square.
 */
using UnityEngine;

public class ComeAndGo : MonoBehaviour {
	
	public float speed;
	public Vector3 direction;
	public float targetDistance;
	private float position;
	
	private bool goUp;
	
	public bool isSquare;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!isSquare)
		{
			comeAndGo();
		}
		else
		{
			squareMovement();
		}
	}
	
	void squareMovement()
	{
		position += speed*Time.deltaTime;
		transform.Translate(direction*speed*Time.deltaTime);
		
		if(position >= targetDistance)
		{
			// Turns a unit axis direction clockwise: (1,0) becomes (0,-1), then (-1,0), then
			// (0,1). Any other direction keeps going straight, since the exact checks fail.
			if(Mathf.Abs(direction.x) == 1)
			{
				direction.y = -direction.x;
				direction.x = 0;
			}
			else if(Mathf.Abs(direction.y) == 1)
			{
				direction.x = direction.y;
				direction.y = 0;
			}
			position = 0;
		}
	}
	
	void comeAndGo()
	{
		// goUp starts false, so the first frame steps backward until position is at or below 0.
		if(goUp)
		{
			position += speed*Time.deltaTime;
			transform.Translate(direction*speed*Time.deltaTime);
			if(position >= targetDistance)
			{
				goUp = false;
			}
		}
		else
		{
			position -= speed*Time.deltaTime;
			transform.Translate(-direction*speed*Time.deltaTime);
			if(position <= 0)
			{
				goUp = true;
			}
		}
	}
}
