/*
 * Turns the player's arm toward each click and fires a bullet there while the round is in play.
 * Aiming flips the body and arm sprites by angle, and shooting spends the shared ammo held on
 * BfGameManager.
 */
using UnityEngine;

public class GirlBehavior : MonoBehaviour {
	
	public BfGameManager manager;
	public Transform armC;
	public Transform armH;
	public Transform gunPos;
	public float euler;
	private Vector3 scale;
	private Vector3 scaleAH;
	public GameObject backHead;
	public GameObject bullet;
	
	public AudioClip gunShot;
	public AudioClip emptyGun;
	

	
	// Use this for initialization
	void Start () {
		scale = transform.localScale;
		scaleAH = armH.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if(manager.isGame)
		{
			if(Input.GetMouseButtonDown(0))
			{
				// aim runs first so the arm already points at the click when the bullet appears.
				aim();
				shoot();
			}
		}
	}
	
	void shoot()
	{
		if(manager.amo > 0)
		{
			Vector2 mousePos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
			Vector2 gunPosV2 = gunPos.position;
			// The direction runs from the gun to the clicked world point. It is normalized so the
			// bullet moves at 50 units a second whatever the distance, and the bullet's rotation
			// comes from the same angle.
			Vector2 bulletDir = mousePos - gunPosV2;
			bulletDir.Normalize();
			Quaternion bulletDirQuaternion = Quaternion.Euler(0,0,Mathf.Atan2(bulletDir.y,bulletDir.x)*Mathf.Rad2Deg);
			GameObject bulletObj = Instantiate(bullet,gunPosV2 ,bulletDirQuaternion) as GameObject;
			bulletObj.rigidbody2D.velocity = bulletDir*50;
			
			// Ammo drops only on a real shot; with none left, the click just plays the empty
			// sound.
			manager.amo--;
			
			GetComponent<AudioSource>().PlayOneShot(gunShot,0.5f);
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(emptyGun,0.5f);
		}
		
	}
	
	void aim()
	{
		Vector3 mousePos = Input.mousePosition;
		Vector3 screenPos = Camera.main.WorldToScreenPoint (transform.localPosition);
		Vector2 offset = new Vector2 (mousePos.x - screenPos.x, mousePos.y - screenPos.y);
		float angle = Mathf.Atan2 (offset.y, offset.x) * Mathf.Rad2Deg;
		
		armC.rotation = Quaternion.Euler(0,0,angle);
		euler = armC.eulerAngles.z;
		
		// eulerAngles reads back in 0–360, so an Atan2 result of -45 is seen as 315. Between 90
		// and 260 the body is mirrored on x and the arm on y, keeping the arm sprite upright when
		// aiming left.
		if(armC.eulerAngles.z > 90 && armC.eulerAngles.z < 260)
		{
			scale.x = -1;
			transform.localScale = scale;
			scaleAH.y = -1;
			armH.localScale = scaleAH;
		}
		else
		{
			scale.x = 1;
			transform.localScale = scale;
			scaleAH.y = 1;
			armH.localScale = scaleAH;
		}
		
		// Shows the back of the head when aiming upward, between 35 and 160.
		if(armC.eulerAngles.z > 35 && armC.eulerAngles.z < 160)
		{
			backHead.SetActive(true);
		}
		else
		{
			backHead.SetActive(false);
		}
	}
	
}
