/*
 * Rotates the object around z each frame, either swinging between 0 and targetRotation or spinning
 * up to targetRotation and snapping back to 0.
 */
using UnityEngine;

public class Circulate : MonoBehaviour {
	
	public float speed;
	public float targetRotation;
	public bool willFilp;
	
	private Vector3 euler;
	private bool goUp;
	
	// Use this for initialization
	void Start () {
		// The angle lives in this field and is only ever written, so Unity's wrap of eulerAngles
		// to 0–360 never affects the checks.
		euler = transform.eulerAngles;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(goUp)
		{
			if(euler.z >= targetRotation)
			{
				if(willFilp)
				{
					goUp = false;
				}
				else
				{
					euler.z = 0;
				}
			}
			euler.z += speed*Time.deltaTime;
		}
		else
		{
			if(euler.z <= 0)
			{
				goUp = true;
			}
			euler.z -= speed*Time.deltaTime;
		}	
		
		transform.eulerAngles = euler;
	}
}
