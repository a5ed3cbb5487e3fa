/*
 * Fires a pistol shot at the player. Shoot, reached every frame the player is in range, limits the
 * fire rate by real time, requests the attack animation, applies damage from EnemyWeaponHitPower
 * directly to DonePlayerHealth, and draws a line and a light flash. Update fades the light and
 * turns the line off, and OnAnimatorIK aims the right hand at the player. drawOrHolster only sets
 * animator bools, because there is no mesh to swap.
 */
using UnityEngine;

public class DoneEnemyShooting_pistol : MonoBehaviour 
{
    public float maximumDamage = 120f;                
    public float minimumDamage = 45f;                
    public AudioClip shotClip;                       
    public float flashIntensity = 3f;                
    public float fadeSpeed = 10f;


    private Animator anim;                           
    private DoneHashIDs hash;                            
    private LineRenderer laserShotLine;              
    private Light laserShotLight;                    
    private SphereCollider col;                      
    public  Transform player;                             
    private DonePlayerHealth playerHealth;               
    private bool shooting;                           
    private float scaledDamage;                      
    private float lastShotTime;
   


    void Awake()
	{
        // player must be assigned in the inspector and a LineRenderer must be in the children; the
        // Light is taken from the line's object when present. The shot starts hidden and dark.
        anim = GetComponent <Animator>();
        laserShotLine = GetComponentInChildren <LineRenderer>();
        if (laserShotLine.gameObject.GetComponent<Light>())
        {
            laserShotLight = laserShotLine.gameObject.GetComponent<Light>();
        }
        col = GetComponent <SphereCollider>();
        playerHealth = player.gameObject.GetComponent <DonePlayerHealth>();
        hash = GameObject.FindGameObjectWithTag ("GameController").GetComponent <DoneHashIDs>();

        laserShotLine.enabled = false;
        laserShotLight.intensity = 0f;
        // With the defaults, scaledDamage is 120 - 45 = 75.
        scaledDamage = maximumDamage - minimumDamage;

	}
    
    
    void Update() 
    {
        AnimatorStateInfo currentState = anim.GetCurrentAnimatorStateInfo(1);
        bool shotFinished = !currentState.IsName("WeaponShoot") || currentState.normalizedTime > 0.817f;
        
        if(!shooting)    
        {
            shooting = false;
            laserShotLine.enabled = false;
            anim.SetBool("attackenemy",false);
        }
        
        // The flash decays each frame by the fraction fadeSpeed * deltaTime: at 60 fps that is
        // about 1/6, so an intensity of 3 drops to 2.5 after one frame.
        laserShotLight.intensity = Mathf.Lerp (laserShotLight.intensity, 0f, fadeSpeed * Time.deltaTime);
        laserShotLine.enabled = false;
    }
    
    
    void OnAnimatorIK(int layerIndex)
	{
        // Pulls the right hand toward a point 1.5 units above the player's origin, weighted by the
        // animator's aim weight; this callback runs only for layers with IK pass enabled.
        float aimWeight =   anim.GetFloat(hash.aimWeightFloat);
        anim.SetIKPosition(AvatarIKGoal.RightHand, player.position + Vector3.up * 1.5f);
        anim.SetIKPositionWeight(AvatarIKGoal.RightHand, aimWeight);
    }
    
    
    public void Shoot()
    {
        // Real time is used, so the slow motion from DoneEnemyAI does not slow the fire rate. Gaps
        // under 0.8 s clear shooting, gaps of 0.8 to 2 s just wait, and gaps of 2 s or more fire:
        // after a shot at 10.0, calls at 10.5 and 11.5 do nothing and 12.0 fires. lastShotTime
        // starts at 0, so there is no shot in the first 2 s after startup.
        float fireInterval = Time.realtimeSinceStartup - lastShotTime;

        if (fireInterval < 0.8)
        {
            shooting = false;
            return;
        }

        if (fireInterval < 2f)
        {
            return;
        }


        lastShotTime = Time.realtimeSinceStartup;

        shooting = true;
        anim.SetBool("attackenemy",true);
        

        // Damage comes from EnemyWeaponHitPower on this object; the minimum and maximum damage
        // fields play no part in it.
        float hitPower = GetComponent<EnemyWeaponHitPower>().hitPower;

        
        playerHealth.getHit(hitPower);
        
        ShotEffects();
        }

    


    
    void ShotEffects()
    {
        // Set the initial position of the line renderer to the position of the muzzle.
        laserShotLine.SetPosition (0, laserShotLine.transform.position);
        
        // Set the end position of the player's centre of mass.
        laserShotLine.SetPosition (1, player.position + Vector3.up * 1.7f);  
        
        // Turn on the line renderer.
        laserShotLine.enabled = true;
        
        // Make the light flash.
        laserShotLight.intensity = flashIntensity;
        
        // Play the laser shot clip.
        AudioSource.PlayClipAtPoint (shotClip, laserShotLight.transform.position); 
    }

    /// <summary>
    /// Only the animator bools change here, and losing the player also cancels an attack request.
    /// </summary>
    public void drawOrHolster(bool seenPlayer)
    {
        if (seenPlayer)
        {            
            anim.SetBool("PlayerInSight",true);
        }
        else
        {
            anim.SetBool("attackenemy", false);

            anim.SetBool("PlayerInSight", false);
        }
        
    }



}
