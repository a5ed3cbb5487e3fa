/*
 * A hunter that can kill the player when close. Update watches a 15-unit sphere on the
 * "ShipsLayer_Hunter" layer. Within 11 units the hunter faces Gorrila_Object and starts
 * Hunter_Attack; farther away it stops that coroutine. While the hunter stays in range,
 * Hunter_Attack kills the player every four seconds, then runs the hunter off and starts GameOver.
 * A "Tiger" striking the hunter sets Hunter_Collision_Chek to 1. That stops both the detection and
 * the kill, plays the hunter's death and shows Cam2 for three seconds.
 */
using UnityEngine;
using System.Collections;

public class HunterScript : MonoBehaviour {

    int hunterLayerMask;
    public GameObject Gorrila_Object;
    public bool Hunter_Bool;
    public Camera Cam2;
    public Camera CamMain;
    public int Hunter_Collision_Chek;
    /// <summary>
    /// Set to 1 after the death sequence first runs, so later passes of the attack loop do not
    /// replay it.
    /// </summary>
    public int Animation_Playing;
    public GameObject Blood;
	void Start () {
        Hunter_Bool = false;
        Hunter_Collision_Chek = 0;
        Animation_Playing = 0;
        Debug.Log("HunterBool" + Hunter_Bool);
        hunterLayerMask = 1 << LayerMask.NameToLayer("ShipsLayer_Hunter");
        
    }
    /// <summary>
    /// When Hunter_Bool is false, the loop waits one frame at a time. When it is true, it waits
    /// four seconds, then checks both flags again, because the player may have left or been saved
    /// meanwhile.
    /// </summary>
    IEnumerator Hunter_Attack()
    {
        while (true)
        {
            if (Hunter_Bool)
            {
                yield return new WaitForSeconds(4f);
                if (Hunter_Bool && Hunter_Collision_Chek != 1)
                {
                    // The camera swap and disabling of Gorrila repeat on each pass, but the
                    // guarded block below runs only once.
                    CamMain.enabled = false;
                    Cam2.enabled = true;
                    Gorrila_Object.GetComponentInParent<Gorrila>().enabled = false;
                    if (Animation_Playing != 1)
                    {
                        Gorrila_Object.GetComponent<Animation>().Play("Death2");
                        Gorrila_Object.GetComponent<BoxCollider>().enabled = false;
                        Animation_Playing = 1;
                        // Blood appears at the player and is removed after one second.
                        GameObject bld = Instantiate(Blood, Gorrila_Object.transform.position, Gorrila_Object.transform.rotation);
                        Destroy(bld, 1f);
                        gameObject.GetComponent<Animation>().Play("Run");
                        gameObject.GetComponent<Way_Points>().enabled = true;
                        gameObject.GetComponent<BoxCollider>().enabled = false;
                        // For example, if the hunter is in range at 0 s and still in range at 4 s,
                        // the player dies then, and the scene changes at 9 s.
                        StartCoroutine(GameOver());
                    }

                    Debug.Log("8Seconds");

                }
            }
            else
            {
                yield return null;
            }
        }
        
       
    }

    IEnumerator GameOver()
    {
        // Waits five seconds, then writes the saved "GameOver" flag, sets GameConstants.isGameOver
        // and loads the "Game Over" scene.
        yield return new WaitForSeconds(5f);
        PlayerPrefs.SetString("GameOver", "over");
        PlayerPrefs.Save();
        GameConstants.isGameOver = true;
        Application.LoadLevel("Game Over");

    }
    void Update()
    {
        // After a Tiger save, the hunter stops looking for the player altogether.
        if (Hunter_Collision_Chek != 1)
        {
            Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, 15, hunterLayerMask);
            Debug.Log("hitColider_Hunter" + hitColliders.Length);
            
            if (hitColliders.Length > 0)
            {
                for (int i = 0; i < hitColliders.Length; i++)
                {
                    float distance = Vector3.Distance(hitColliders[0].gameObject.transform.position, gameObject.transform.position);
                    Debug.Log("dis_hunter" + distance);
                    if (distance < 11)
                    {
                        Debug.Log("Near");
                        // Starts the attack coroutine once, on the frame the hunter comes in range.
                        if (!Hunter_Bool)
                            StartCoroutine("Hunter_Attack");
                        Hunter_Bool = true;
                        gameObject.transform.LookAt(Gorrila_Object.transform);
                    }
                    else
                    {
                        Debug.Log("Far");
                        Hunter_Bool = false;
                        // Stops the attack coroutine, which was started above by the same name.
                        StopCoroutine("Hunter_Attack");
                    }


                }
            }
        }
    }

    void OnCollisionEnter(Collision collidingOne)
    {
        Debug.Log("ok");
        // Only a "Tiger" hitting a hunter tagged "hunt" saves the player: the flag set below stops
        // the hunter's Update checks, and the attack coroutine skips its kill.
        if (collidingOne.collider.name.Equals("Tiger") && gameObject.tag == "hunt")
        {
            Gorrila_Object.GetComponentInParent<Gorrila>().enabled = false;
            CamMain.enabled = false;
            Cam2.enabled = true;
            Hunter_Collision_Chek = 1;
            StartCoroutine(Came_Change());
            // PlayNow starts "Attack2" at once, and CompleteOthers queues "Clean" to start after
            // it finishes.
            Gorrila_Object.GetComponent<Animation>().PlayQueued("Attack2", QueueMode.PlayNow);
            Gorrila_Object.GetComponent<Animation>().PlayQueued("Clean", QueueMode.CompleteOthers);
            gameObject.GetComponent<Animation>().PlayQueued("Daying_on_belt", QueueMode.PlayNow);
            // The hunter's death clip plays at a tenth of normal speed.
            gameObject.GetComponent<Animation>()["Daying_on_belt"].speed = 0.1f;
        }
        
    }
    /// <summary>
    /// Gives the view back to CamMain and lets the player move again three seconds after the save.
    /// </summary>
    IEnumerator Came_Change()
    {
        yield return new WaitForSeconds(3f);
        Cam2.enabled = false;
        CamMain.enabled = true;
        Gorrila_Object.GetComponentInParent<Gorrila>().enabled = true;
    }
}
