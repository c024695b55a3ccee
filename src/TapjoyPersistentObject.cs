/*
 * Declares ray-cast fields and a points text field, with no behaviour.
 */
using UnityEngine;

public class TapjoyPersistentObject : MonoBehaviour {
	private Ray ray;
	private RaycastHit rayCastHit;
	public TextMesh getTapPointsText;
}
