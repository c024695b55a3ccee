using UnityEngine;

/// <summary>
/// Only holds a speed and a direction; Update moves nothing.
/// </summary>
public class TranslateMe : MonoBehaviour {
	
	public float speed;
	public Vector2 direction;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
