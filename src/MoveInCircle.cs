using UnityEngine;

public class MoveInCircle : MonoBehaviour {
	
	public float speed;
	public float radius;
	
	
	private Vector3 pos;
	private float angleX;
	private float angleY;
	
	// Use this for initialization
	void Start () {
		pos = transform.position;
		// The starting y value is used as the starting angle in radians. The circle is centred on
		// the world origin, and z is kept.
		angleY = pos.y;
	}
	
	// Update is called once per frame
	void Update () {
		// The angle grows by speed·π/5 rad per second, so one full turn takes 10/speed seconds;
		// speed 1 gives 10 s.
		angleY += speed*Mathf.PI / 5f * Time.deltaTime;
		angleX += speed*Mathf.PI / 5f * Time.deltaTime;
		pos.x = Mathf.Cos(angleY) * radius;
		pos.y = Mathf.Sin(angleY) * radius;
		transform.position = pos;
	}
}
