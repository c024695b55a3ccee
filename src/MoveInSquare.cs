using UnityEngine;

/// <summary>
/// Has no fields and does nothing each frame.
/// </summary>
public class MoveInSquare : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
