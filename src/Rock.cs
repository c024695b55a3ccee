/*
 * Holds only an integer type set on the object, with no behaviour here.
 */
using UnityEngine;

public class Rock : MonoBehaviour {
	
	
	public int type;
	
}
