/*
 * Eases the camera each frame toward a position that would put target at the viewport center. X
 * and y can each be held at their current values, and fixed offsets are then added.
 */
using UnityEngine;
public class SmoothCamera2D : MonoBehaviour {
    
    
    public float dampTime;
    private Vector3 velocity = Vector3.zero;
    public Transform target;
    public bool lockX;
    public bool lockY;
    public float addToY;
    public float addToX;
    
    // Use this for initialization
    void Start () {
	}
	void Update () {
         
        if (target)
        {
            Vector3 point = camera.WorldToViewportPoint(target.position);
            // delta is the world offset from the screen-center point, taken at the target's depth,
            // to the target.
            Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
            Vector3 destination = transform.position + delta;
            if(lockX == true)
            {
                destination.x = transform.position.x;
            }
            if(lockY == true)
            {
                destination.y = transform.position.y;
            }
            // The offsets are added after the locks, so on a locked axis the destination is the
            // current position plus the offset.
            destination.y +=addToY;
             destination.x +=addToX;
            // velocity is kept between frames for SmoothDamp, and dampTime sets roughly how long
            // the camera takes to catch up.
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
        }
    }
}
