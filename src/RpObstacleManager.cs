/*
 * Fills and clears the play area under this object's transform. createMountain stacks randomly
 * chosen rock pieces down a column at x = -4 and places random spikes beside them. makeText adds
 * depth markers every 5 m. clearAll destroys every child and then rebuilds the markers, so
 * manager.level must already be set. createMountain reads manager.lvlRand to pick rock sprites.
 */
using UnityEngine;
using System.Collections.Generic;
public class RpObstacleManager : MonoBehaviour {
    public List<GameObject> mountainRocks;
    public GameObject spikePref;
    public GameObject spikePref2;
    public GameObject spikeBar;
    public List<Sprite> rockSpriteLists;
    RpGameManager manager;
    public GameObject textpref;
	// Use this for initialization
	void Start () {
        manager = GetComponent<RpGameManager>();
	}
    void makeText()
    {
        // manager.level is 1-based. Counting starts 10m past the level's target, so with the +10
        // offset below the 0m marker sits at the target depth.
        for(int i = GetComponent<RpLevelManager>().meterList[manager.level - 1] + 10; i > 0 ; i -= 5)
        {
            GameObject go = Instantiate(textpref) as GameObject;
            Vector3 pos = go.transform.position;
            // For level 1 the loop starts at i = 60 and puts "0m -" at y = -50. At i = 10 it puts
            // "50m -" at y = 0, and the last marker, at i = 5, reads "55m -" at y = 5. Each label
            // is the distance above the target.
            pos.y = -i + 10;
            go.transform.position = pos;
            go.GetComponent<TextMesh>().text = GetComponent<RpLevelManager>().meterList[manager.level - 1] + 10 - i + "m -";
            go.GetComponent<TextMesh>().renderer.sortingLayerID = 2;
            go.transform.parent = transform;
            
        }
    }
    public void createMountain(int num)
    {
        // For num = 100 the loop makes 100 rocks at y = 0, -3, …, -297.
        for(int i = 0; i > -num; i--)
        {
            GameObject go = Instantiate(mountainRocks[Random.Range(0,mountainRocks.Count)] ) as GameObject;
            go.transform.position = new Vector3(-4,i * 3,0);
            go.transform.parent = transform;
            // Rock sprites are grouped three per background. With lvlRand 2 and a type of 1, the
            // index is 3·2 + 1 = 7.
            int spriteIndex = 3 * manager.lvlRand + go.GetComponent<Rock>().type;
            go.GetComponent<SpriteRenderer>().sprite =  rockSpriteLists[spriteIndex];
            // The top three rocks get no obstacle, so the start area stays clear.
            if(i < -2)
            {
                int rand = 0;
                // Higher levels draw from a smaller range, so the 3 obstacle values (0–2) come up
                // more often.
                if(manager.level > 15){
                    
                    rand = Random.Range(0,3);
                } else if(manager.level <= 15 && manager.level > 10)
                {
                    
                    rand = Random.Range(0,5);
                }
                else if(manager.level <= 10)
                {
                    rand = Random.Range(0,7);
                }
                // rand 0 places a spike, 1 a spike bar and 2 the second spike type, while any
                // higher value places nothing. Obstacles appear with a chance of 3/7 up to level
                // 10, 3/5 for levels 11 to 15, and always above 15.
                if(rand == 0)
                {
                    GameObject go2 = Instantiate(spikePref) as GameObject;
                    Vector3 pos = go.transform.position;
                    
                    // The integer Random.Range excludes its maximum, so the offset is 3 to 6 units
                    // right of the rock.
                    pos.x += Random.Range(3,7);
                    go2.transform.position = pos;
                    go2.transform.parent = transform;
                    
                }
                if(rand == 1)
               {
                    GameObject go2 = Instantiate(spikeBar) as GameObject;
                    Vector3 pos = go.transform.position;
                    pos.y += Random.Range(-1.5f,1.5f);
                    // The bar sits at a fixed x of -2.1, moved up or down by up to 1.5 units.
                    pos.x = -2.1f;
                    go2.transform.position = pos;
                    go2.transform.parent = transform;
                }
                if(rand == 2)
               {
                    GameObject go2 = Instantiate(spikePref2) as GameObject;
                    Vector3 pos = go.transform.position;
                    
                    pos.x += Random.Range(3,7);
                    go2.transform.position = pos;
                    go2.transform.parent = transform;
                    
                }
            }

        }
    }
    public void clearAll()
    {
        foreach(Transform child in transform)
        {
            // Destroy takes effect at the end of the frame, so the loop can run over the children
            // while they are being removed.
            Destroy(child.gameObject);
        }
        makeText();
    }
}
