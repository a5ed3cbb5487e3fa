/*
 * Drives the enemy animals around the player and tracks whether the player is in water. Start
 * caches the camera's audio source, the joystick, a one-bit mask for the "ShipsLayer" layer and
 * every object tagged "Enemy" at that moment. Each Update first handles nearby enemies: a close,
 * living "LION" turns and attacks, and other close enemies resume their waypoints. When nothing on
 * that layer is near, it instead parks every cached enemy in a resting clip chosen by its name.
 * Update then casts the water ray. CheckRaycasting and RayCastWater_Colision both write the shared
 * hit field.
 */
using UnityEngine;
using System.Collections;

public class Gorrila : MonoBehaviour {
    public GameObject moveJoystickObject;
    JoyStick moveJoystick;
    public float speed = 5f;
    public float jumpSpeed = 1f;
    public GameObject GorrilaObject;
    float finalSpeed;
    CharacterController character;
    Vector3 velocity;
    int hitCount;
    float distance;
    int enemyLayer;
    GameObject[] List_of_Animals;
    public Camera cam1;
    public Camera cam2;
    public int chek;
    public GameObject hunter;
    public Vector3 stuff;
    public GameObject camera;
    public AudioClip clickSound;
    AudioSource mainAudioSource;

    private bool canJump = true;

    private Vector3 moveDirection = Vector3.zero;
    public float radius = 5.0F;
    RaycastHit hit;
    bool isSwimming;

    void Start()
    {
        mainAudioSource = camera.GetComponent<AudioSource>();
        moveJoystick = moveJoystickObject.GetComponent<JoyStick>();
        // Turns the layer index into a one-bit mask. The overlap query in Update only sees
        // colliders on this layer.
        enemyLayer = 1 << LayerMask.NameToLayer("ShipsLayer");
        // The list is filled once here and only holds enemies that were active at Start.
        List_of_Animals = GameObject.FindGameObjectsWithTag("Enemy");

    }
    public void JumbButton_OnClick(GameObject sender)
    {
    }
       
    void Update() {

        // The search radius is 15, but enemies only react inside 10. An enemy 12 units away still
        // makes the array non-empty, so the resting branch is skipped, and none of the branches
        // changes that enemy's state.
        Collider[] hitColliders = Physics.OverlapSphere(GorrilaObject.transform.position, 15, enemyLayer);

        if (hitColliders.Length > 0)
        {
            for(int i = 0; i < hitColliders.Length; i++)
            {
                // This local hides the distance field, so each collider's distance is measured
                // fresh against GorrilaObject.
                float distance = Vector3.Distance(hitColliders[i].gameObject.transform.position, GorrilaObject.transform.position);
                if (distance < 10 && !hitColliders[i].GetComponent<Way_Points>().isDead)
                {
                    if (hitColliders[i].gameObject.name.Equals("LION") && hitColliders[i].gameObject.tag == "Enemy")
                    {
                        hitColliders[i].GetComponent<Way_Points>().enabled = false;
                        hitColliders[i].gameObject.transform.LookAt(GorrilaObject.transform);
                        hitColliders[i].gameObject.GetComponent<Animation>().Play("jumpAttack");
                    }
                    // Every other tagged enemy walks its waypoints again.
                    else if (hitColliders[i].gameObject.tag == "Enemy")
                    {
                        hitColliders[i].GetComponent<Way_Points>().enabled = true;

                    }
                }
            }

        }

        else
        {
            // Reached only when no collider on the enemy layer is within 15 units of
            // GorrilaObject.
            for(int i = 0; i < List_of_Animals.Length; i++)
            {
                // Waypoints are switched off before the isDead test, so dead enemies are also
                // stopped here.
                List_of_Animals[i].gameObject.GetComponent<Way_Points>().enabled = false;
                if (List_of_Animals[i].gameObject.tag == "Enemy" && !List_of_Animals[i].gameObject.GetComponent<Way_Points>().isDead)
                {
                    // The name must match exactly. A name that is not listed keeps its waypoints
                    // off, but its current clip is left playing.
                    switch (List_of_Animals[i].gameObject.name)
                    {
                        case "LION":
                            List_of_Animals[i].gameObject.GetComponent<Animation>().Play("idle");
                            break;
                        case "Gorilla":
                            List_of_Animals[i].gameObject.GetComponent<Animation>().Play("Idle Seating");
                            break;
                        case "Wolf":
                            List_of_Animals[i].gameObject.GetComponent<Animation>().Play("Rest");
                            break;
                        case "cheetahh":
                            List_of_Animals[i].gameObject.GetComponent<Animation>().Play("Fight Idle");
                            break;
                        case "Fox":
                            List_of_Animals[i].gameObject.GetComponent<Animation>().Play("idle_eat");
                            break;
                        case "panther":
                            List_of_Animals[i].gameObject.GetComponent<Animation>().Play("Fight Idle");
                            break;
                        default:
                            break;
                    }

                }
            }
        }
        RayCastWater_Colision();

    }


    /// <summary>
    /// Casts 6 units straight ahead from 2 units above this transform. It is true only when the
    /// first thing hit is tagged "Hurdle" or "Enemy"; a miss or any other tag gives false.
    /// </summary>
    public bool CheckRaycasting()
    {
        Vector3 forwardRayOrigin = new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z);

        Debug.DrawRay(forwardRayOrigin, transform.forward * 6, Color.red);

        if (Physics.Raycast(forwardRayOrigin, transform.TransformDirection(Vector3.forward), out hit, 6f))
        {
            if ((hit.transform.tag == "Hurdle")|| (hit.transform.tag == "Enemy") )
            {
                return true;
            }
        }
       
        return false;
    }

    /// <summary>
    /// Casts 2 units along local down from a point 1 unit along world x and 0.45 up. It returns
    /// true only on the frame swimming begins. Over water, the first frame sets isSwimming and
    /// plays "M_Swimming". Later frames over water fall through and return false. Non-water ground
    /// or no hit clears the flag.
    /// </summary>
    public bool RayCastWater_Colision()
    {
        Vector3 waterRayOrigin = new Vector3(transform.position.x + 1.0f, transform.position.y + 0.45f, transform.position.z);

        Debug.DrawRay(waterRayOrigin, -transform.up * 2, Color.blue);

        if (Physics.Raycast(waterRayOrigin, transform.TransformDirection(Vector3.down), out hit, 2f))
        {


            // The swim clip starts only on the frame the player enters water; the flag stays on
            // while the player is over water.
            if (hit.transform.tag == "water" && !isSwimming)
            {
                isSwimming = true;
                GorrilaObject.GetComponent<Animation>().Play("M_Swimming"); 
                
                return true;
            }
            else if (hit.transform.tag != "water")
            {
                isSwimming = false;
            }
           
        }
        else
        {
            isSwimming = false;

        }

        return false;
    }

    /// <summary>
    /// Shows cam2 instead of cam1 for one second, then switches back.
    /// </summary>
    IEnumerator Came_Change()
    {
        cam1.enabled = false;
        cam2.enabled = true;
        yield return new WaitForSeconds(1f);
        cam2.enabled = false;
        cam1.enabled = true;
    }
}
