/*
 * Swings the z rotation back and forth, reversing each time the amount turned reaches howMuch.
 */
using UnityEngine;

public class Circulate2 : MonoBehaviour {
	
	public float speed;
	public float howMuch;
	
	public float counter;
	
	private Vector3 euler;
	public bool goUp;
	
	// Use this for initialization
	void Start () {
		euler = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		if(goUp)
		{
			// Abs keeps the counter growing even with a negative speed. With speed 90 and howMuch
			// 45 the direction flips every half second; goUp only sets the starting direction.
			counter += Mathf.Abs(speed)*Time.deltaTime;
			if(counter >= howMuch)
			{
				goUp = false;
				counter = 0;
			}
			euler.z += speed*Time.deltaTime;
		}
		else
		{
			counter += Mathf.Abs(speed)*Time.deltaTime;
			if(counter >= howMuch)
			{
				goUp = true;
				counter = 0;
			}
			euler.z -= speed*Time.deltaTime;
		}	
		
		transform.eulerAngles = euler;
	}
}
