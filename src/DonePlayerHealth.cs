/*
 * Holds a fighter's health and routes hits: while NewControl reports blocking the hit goes to its
 * block handler, otherwise health drops, the bar shows and a brief blood effect spawns. Health at
 * or below zero hides the bar, makes NewControl die and sends the gameplay manager to its failed
 * screen. updateNinjaHealth picks starting health from a table by index and resets the child
 * health bar.
 */
using System;
using UnityEngine;

public class DonePlayerHealth : MonoBehaviour
{
    public float health = 100f;
    public float resetAfterDeathTime = 5f;
    public AudioClip deathClip;

    private Animator anim;
    private DonePlayerMovement playerMovement;
    
    private DoneHashIDs hash;
    private DoneLastPlayerSighting lastPlayerSighting;
    private float timer;
    private bool playerDead;

    public GameObject healthBar;
    public GameObject Blood;

    public NinjaGamePlayManager ninjaGamePlayManager;
    /// <summary>
    /// Indexed by updateNinjaHealth; index 2 gives 140.
    /// </summary>
    public int[] ninjaHealths=new int[]{ 100, 120,140,160,180,200 };

    private void Awake()
    {
        this.anim = base.GetComponent<Animator>();
        this.playerMovement = base.GetComponent<DonePlayerMovement>();
        this.hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<DoneHashIDs>();
        GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
        this.lastPlayerSighting = gameController.GetComponent<DoneLastPlayerSighting>();
    }

    public void updateNinjaHealth(int index)
    {
        Debug.Log(index + "   " + this.ninjaHealths.Length);
        // An index beyond the array throws before health or the bar change.
        health = ninjaHealths[index];
        GetComponentInChildren<HealthBarManager>().resetProgress(ninjaHealths[index]);
    }

    private void Update()
    {

    }

    private void PlayerDying()
    {
        try
        {
            this.playerDead = true;
            this.anim.SetBool(this.hash.deadBool, this.playerDead);
            AudioSource.PlayClipAtPoint(this.deathClip, base.transform.position);
        }
        catch(Exception)
        {
        }
    }

    private void PlayerDead()
    {
        try
        {
            if (this.anim.GetCurrentAnimatorStateInfo(0).nameHash == this.hash.dyingState)
            {
                this.anim.SetBool(this.hash.deadBool, false);
            }
            this.anim.SetFloat(this.hash.speedFloat, 0f);
            this.playerMovement.enabled = false;
            // Puts the shared sighting back to resetPosition, the value DoneEnemySight starts
            // from.
            this.lastPlayerSighting.position = this.lastPlayerSighting.resetPosition;
            this.GetComponent<AudioSource>().Stop();
        }
        catch(Exception)
        {
        }
    }

    public void SetHealthActive(bool isActive)
    {
        if(this.healthBar) this.healthBar.SetActive(isActive);
    }

    public void getHit(float hitPower)
    {
        // A block absorbs the whole hit: no health loss and no health bar change.
        if(GetComponent<NewControl>().DoBlock)
        {
            GetComponent<NewControl>().blockModeHitTaking(null);
            return;
        }
        health -= hitPower;
        SetHealthActive(true);
        // Zero counts as dead: 100 health hit for 100 dies.
        if(health<=0)
        {
            die();
        }
        else
        {
            // Blood appears 1.6 units above the origin, is parented so it follows, and is removed
            // after 0.4 seconds.
            GameObject angledBlood = Instantiate(Blood, gameObject.transform.position+Vector3.up*1.6f, gameObject.transform.rotation);
            angledBlood.transform.SetParent(transform);
            Destroy(angledBlood, 0.4f);
            ((NewControl)this.GetComponent("NewControl")).TakeHit();
        }
    }

    /// <summary>
    /// Same as the overload above, but passes the hitting collider to the block and hit reactions.
    /// </summary>
    public void getHit(float hitPower,Collider other)
    {
        if (GetComponent<NewControl>().DoBlock)
        {
            GetComponent<NewControl>().blockModeHitTaking(other);
            return;
        }
        health -= hitPower;
        SetHealthActive(true);
        if (health <= 0)
        {
            die();
        }
        else
        {
            GameObject angledBlood = Instantiate(Blood, gameObject.transform.position + Vector3.up * 1.6f, gameObject.transform.rotation);
            angledBlood.transform.SetParent(transform);
            Destroy(angledBlood, 0.4f);
            ((NewControl)this.GetComponent("NewControl")).TakeHit(other);
        }
    }

    /// <summary>
    /// ninjaGamePlayManager must be assigned, or this throws after NewControl has already died.
    /// </summary>
    void die()
    {
        SetHealthActive(false);
        Debug.Log(name+" Dead");
        ((NewControl)this.GetComponent("NewControl")).Die();
        ninjaGamePlayManager.continueToFailedScreen();
    }
}
