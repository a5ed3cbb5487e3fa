/*
 * Runs a melee enemy's sword. It keeps the blade colliders on only during the middle of attack
 * animations, requests attacks through the attackenemy bool, and moves sword meshes between hand
 * and holster when the player is seen or lost. When a DoneEnemyShooting_pistol is on the same
 * object, Awake stops before any setup and Shoot and drawOrHolster forward to it, so DoneEnemyAI
 * calls one script for both kinds of enemy. Layer 0 is read for two-handed weapons and layer 1 for
 * the rest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoneEnemyShooting : MonoBehaviour 
{
    public float maximumDamage = 120f;                
    public float minimumDamage = 45f;                
    public AudioClip shotClip;                       
    public float flashIntensity = 3f;                
    public float fadeSpeed = 10f;
    public float hitPower = 10f;

    private Animator anim;                           
    private DoneHashIDs hash;                            
    public GameObject swordHand;
    public GameObject swordHolster;
    public GameObject swordLeftHand;
    private SphereCollider col;                      
    public  Transform player;                             
    private bool shooting;                           
    public bool hasTwoHandedWapons;
    private DoneEnemyShooting_pistol mShootingPistol;


    void Awake()
    {
        // A pistol enemy returns here and leaves anim, col and hash unset; Update and OnAnimatorIK
        // return early on the same check.
        mShootingPistol = GetComponent<DoneEnemyShooting_pistol>();
        if (mShootingPistol != null)
        {
            return;
        }
        anim = GetComponent <Animator>();
        col = GetComponent <SphereCollider>();
        hash = GameObject.FindGameObjectWithTag ("GameController").GetComponent <DoneHashIDs>();

        // One-handed swords start holstered, with the hand mesh hidden and the holster mesh shown,
        // while two-handed weapons stay visible. Blades start unable to hit, and swordHand must be
        // assigned, plus swordLeftHand for two-handed weapons.
        if (swordHand && !this.hasTwoHandedWapons)
        {
            swordHand.GetComponent<MeshRenderer>().enabled = false;
        }
        if (swordHolster)
        {
            swordHolster.GetComponent<MeshRenderer>().enabled = true;
        }


        swordHand.GetComponent<BoxCollider>().enabled = false;
        if (this.hasTwoHandedWapons)
        {
            swordLeftHand.GetComponent<BoxCollider>().enabled = false;
        }

    }


    void Update() 
    {
        if (mShootingPistol != null)
        {
            return;
        }
        // Cache the current state of the enemy's animator.
        AnimatorStateInfo currentState = anim.GetCurrentAnimatorStateInfo(hasTwoHandedWapons ? 0 : 1);
        
        // If that state is tagged "attack"...
        if(currentState.IsTag("attack"))
        {             
            // Blades hit only in the middle half of the attack. At normalizedTime 0.5 they are on,
            // above 0.75 they are off, and below 0.25 they keep their previous state. Looping
            // states count past 1, so 1.3 keeps them off.
            if(currentState.normalizedTime >= 0.25f && currentState.normalizedTime <= 0.75f) 
            {
                swordHand.GetComponent<BoxCollider>().enabled = true;                
                if (this.hasTwoHandedWapons)
                {
                    swordLeftHand.GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
                if(currentState.normalizedTime > 0.75f)
                {
                    swordHand.GetComponent<BoxCollider>().enabled = false;
                    if (this.hasTwoHandedWapons)
                    {
                        swordLeftHand.GetComponent<BoxCollider>().enabled = false;
                    }
                }
          
        }
        else
        {
            // Outside attack states the blades are disarmed.
            swordHand.GetComponent<BoxCollider>().enabled = false;
            if (this.hasTwoHandedWapons)
            {
                swordLeftHand.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
    
    
    void OnAnimatorIK(int layerIndex)
	{
        if (mShootingPistol != null)
        {
            return;
        }
        // Cache the aim weight from the animator.
        float aimWeight =   anim.GetFloat(hash.aimWeightFloat);
    }
    
    
    public void Shoot()
    {
        if (mShootingPistol != null)
        {
            mShootingPistol.Shoot();
            return;
        }
        // Requests an attack only when none is already playing; DoneEnemyAI.stopAttackAnimation
        // clears the request again.
        if (!anim.GetCurrentAnimatorStateInfo(hasTwoHandedWapons ? 0 : 1).IsTag("attack"))  
            anim.SetBool("attackenemy",true);
    }
    
    
    void ShotEffects()
    {
    }

    /// <summary>
    /// For one-handed swords, seeing the player moves the mesh from holster to hand after 0.3
    /// seconds. Losing the player does the reverse and cancels any attack request, and the visible
    /// renderer decides which swap is due. Two-handed weapons only set PlayerInSight.
    /// </summary>
    public void drawOrHolster(bool seenPlayer)
    {
        if (mShootingPistol != null)
        {
            mShootingPistol.drawOrHolster(seenPlayer);
            return;
        }
        if (seenPlayer)
        {
            if (!this.hasTwoHandedWapons)
                if (swordHand && !swordHand.GetComponent<MeshRenderer>().enabled)
                {
                    StartCoroutine(DrawHolster(.3f, swordHand.GetComponent<MeshRenderer>(), swordHolster.GetComponent<MeshRenderer>()));
                }
            anim.SetBool("PlayerInSight",true);
        }
        else
        {
            anim.SetBool("attackenemy", false);

            if (!hasTwoHandedWapons)
            {
                if (swordHolster && !swordHolster.GetComponent<MeshRenderer>().enabled)
                {
                    StartCoroutine(DrawHolster(.3f, swordHolster.GetComponent<MeshRenderer>(), swordHand.GetComponent<MeshRenderer>()));
                }
            }
            anim.SetBool("PlayerInSight", false);
        }
        
    }

    /// <summary>
    /// Waits sec scaled seconds, then shows on and hides off.
    /// </summary>
    IEnumerator DrawHolster(float sec ,Renderer on , Renderer off )
    {

        yield return new WaitForSeconds(sec);
        on.enabled = true;
        off.enabled = false;
        yield return new WaitForSeconds(0);
    }

}
