using UnityEngine;

public class setRotationToZero : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Sets the world rotation to zero every frame, so the object stays upright under a
		// rotating parent.
		transform.eulerAngles = Vector3.zero;
	}
}
