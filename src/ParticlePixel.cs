/*
 * Moves one explosion pixel along its tilted local up while fading it out, then destroys it.
 */
using UnityEngine;

public class ParticlePixel : MonoBehaviour {
	
	
	public Color color;
	private SpriteRenderer sprite;
	
	private float moveSpeed;
	private float colorSpeed;
	private float scale;
	
	public Transform target;
	
	public Vector2 speedAmounts;
	public Vector2 scaleAmounts;
	public Vector2 colorAmounts;
	
	
	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer>();
		color = sprite.color;
		
		
		// Adds a random angle from the -30 to -90 range to the spawned rotation, so each pixel
		// flies off in its own direction.
		float angle = Random.Range(-30,-90);
		transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z + angle);
		
		moveSpeed = Random.Range(speedAmounts.x,speedAmounts.y);
		colorSpeed = Random.Range(colorAmounts.x,colorAmounts.y);
		scale = Random.Range(scaleAmounts.x,scaleAmounts.y);
		
		transform.localScale = new Vector3(scale,scale,scale);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.Translate(Vector3.up*Time.deltaTime*moveSpeed);
		
		color.a -= colorSpeed*Time.deltaTime;
		sprite.color = color;
		
		// Alpha falls by colorSpeed per second from the sprite's starting value; from 1 at 2 per
		// second, the pixel lasts half a second.
		if(color.a <= 0)
		{
			Destroy(gameObject);
		}
	}
}
