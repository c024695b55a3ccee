/*
 * Moves the climber while manager.isGame is true, and turns spike contact into health loss. Each
 * frame, newControl applies input, the rope line is redrawn between two anchor transforms, and
 * checkGround casts short rays toward the wall. isGrounded from the previous check decides whether
 * horizontal force is applied. Collisions are told apart by object name: "rock" marks the player
 * as grounded, and "spike" plays a grunt, sets off the particle effect, costs 0.2 health and
 * deactivates the spike.
 */
using UnityEngine;
using System.Collections.Generic;
public class RpMovePlayer : MonoBehaviour {
    public GameObject smPush;
    public GameObject smHold;
    public float hSpeed;
    public float vSpeed;
    public float gravity;
    public float addToGravity;
    /// <summary>
    /// A running horizontal force used by oldControl. It starts at gravity.
    /// </summary>
    float pGravity;
    public bool canPush;
    LineRenderer line;
    public Transform posLine1;
    public Transform posLine2;
    public RpGameManager manager;
    public List<AudioClip> gruntList;
	// Use this for initialization
	void Start () {
        line = GetComponent<LineRenderer>();
        pGravity = gravity;
	}
    public bool isGrounded;
    public LayerMask layer;
	// Update is called once per frame
	void Update () {
        if(manager.isGame)
        {
            newControl ();
            line.SetPosition (0, posLine1.position);
            line.SetPosition (1, posLine2.position);
            checkGround (0.75f);
        }
	}
    void newControl()
    {
        if(Input.GetMouseButton(0))
        {
            // Holding the button moves the player by vSpeed units per second. Time.deltaTime keeps
            // the speed independent of frame rate.
            transform.Translate(-transform.up * vSpeed * Time.deltaTime);
        }

        if(isGrounded){
           // Horizontal velocity is zeroed before the force is added, so the push does not build
           // up over frames while grounded. Vertical velocity is kept.
           rigidbody2D.velocity = new Vector2(0,rigidbody2D.velocity.y);
            rigidbody2D.AddForce(new Vector2(hSpeed,0));
        }
        if(Input.GetMouseButtonUp(0))
        {
            // Releasing the button clears vertical velocity, so the player stops instead of
            // coasting.
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x,0);
        }
        smPush.SetActive(Input.GetMouseButton(0));
        smHold.SetActive(!Input.GetMouseButton(0));
        
    }
    /// <summary>
    /// While the button is held and canPush is set, this pushes the player and drops pGravity to 0.
    /// While it is not held, pGravity falls by addToGravity per second and is applied as a growing
    /// leftward force. Releasing the button clears canPush and resets pGravity.
    /// </summary>
    void oldControl()
    {
        if(Input.GetMouseButton(0))
        {
            if(canPush)
            {
                rigidbody2D.AddForce(new Vector2(hSpeed,0));
                transform.Translate(-transform.up * vSpeed * Time.deltaTime);
                pGravity = 0;
                isGrounded = false;
            }
        }
        else
        {
            pGravity -= Time.deltaTime * addToGravity;
        }
        if(Input.GetMouseButtonUp(0))
        {
            canPush = false;
            pGravity = gravity;
        }
        rigidbody2D.AddForce(new Vector2(pGravity,0));

        smHold.SetActive(isGrounded);
        smPush.SetActive(!isGrounded);
    }
    void checkGround(float length)
    {
        // Three leftward rays are cast at y-1, y and y+1. The player is grounded when any of them
        // hits something that is not a spike.
        isGrounded = false;
        for(int i = -1; i <= 1; i++)
        {
            Vector3 position = transform.position;
            position.y +=i;
            RaycastHit2D hit = Physics2D.Raycast(position , new Vector2(-1,0),length,layer);
            if(hit.collider != null)
            {
                if(!(hit.collider.name.Contains("spike")))
                {
                    Debug.DrawRay(position , new Vector3(-1,0,0) * length,Color.green);
                    canPush = true;
                    
                   
                }
            }
            else
            {
                Debug.DrawRay(position , new Vector3(-1,0,0) * length,Color.red);
                 
            }
            // The three results are OR-ed, so one clear hit of a non-spike object on any ray is
            // enough. canPush is only ever set to true here, never cleared.
            isGrounded |= hit.collider!= null && !(hit.collider.name.Contains("spike")); 
        }
        
        
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.name.Contains("rock"))
        {
            canPush = true;
            isGrounded = true;
            
        }
        else if(coll.gameObject.name.Contains("spike"))
        {
            // A random grunt from gruntList plays at half volume.
            GetComponent<AudioSource>().PlayOneShot(gruntList[Random.Range(0,gruntList.Count)],0.5f);
            GetComponent<ParticleExplosion>().canExplode = true;
            manager.reduceHealthScale(0.2f);
            // Deactivating the spike makes each spike cost health once.
            coll.gameObject.SetActive(false);
        }
    }
    void OnCollisionStay2D(Collision2D coll)
    {
        // Repeats the spike handling for a spike that is still touching in a later physics step.
        if(coll.gameObject.name.Contains("spike"))
        {
            print("hurt");
            manager.reduceHealthScale(0.2f);
            coll.gameObject.SetActive(false);
            GetComponent<AudioSource>().PlayOneShot(gruntList[Random.Range(0,gruntList.Count)],0.5f);
            GetComponent<ParticleExplosion>().canExplode = true;
        }
    }
}
