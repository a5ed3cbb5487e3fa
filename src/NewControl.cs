/*
 * Turns player input flags into Animator parameters for drawing, sheathing, blocking and
 * attacking. It swaps the visible holster and in-hand weapon meshes, times melee hit colliders
 * against animation progress, and launches arrow and shuriken clones at the screen centre.
 * FixedUpdate sets the layer 3 weight, refreshes colliders and block, then runs _Base or _Combat
 * according to baseState. Those two flip baseState back and forth, gated by canDrawHolster, which
 * DrawHolster clears and restores. Weapon changes go through switchWeapon, which sets camera,
 * controls and hit power before initWeaponSetupForLevel shows holsters; hit, block, death and
 * revive methods handle sounds, effects, ragdoll and time scale.
 */
using UnityEngine;
using System.Collections;
using System;
using Invector.CharacterController;
using UnityStandardAssets.CrossPlatformInput;

public class NewControl : MonoBehaviour
{
    /// <summary>
    /// Base means the weapon is sheathed and _Base runs; Combat means it is drawn and _Combat runs.
    /// FixedUpdate chooses between them, and each of those two methods switches baseState to the
    /// other.
    /// </summary>
    public enum BaseState
    {
        Base,
        Combat
    }

    /// <summary>
    /// Declaration order is relied on: the switching code steps to the next weapon with weaponState
    /// += 1. NextWeapon wraps back to None once the value passes the last member; with six members,
    /// a value of 6 becomes None.
    /// </summary>
    public enum WeaponState
    {
        None,
        Sword,
        Bow,
        star,
        two_handed_swords,
        two_handed_kamas
    };

    public NewControl.BaseState baseState;
    public Camera cam;
    public Weapons weapons;
    public NewControl.WeaponState weaponState;
    public TouchPad touchPad;
    public GameObject ammo_panel;

    /// <summary>
    /// The four input flags below are written through the DoAtk1, DoAtk2, DoCombat and DoBlock
    /// properties and read by FixedUpdate and the methods it calls.
    /// </summary>
    private bool doAtk1;
    private bool doAtk2;
    private bool doCombat;
    private bool doBlock;
    /// <summary>
    /// Cleared by DrawHolster while a draw, sheathe or arrow swap is in progress. This stops a held
    /// DoCombat from flipping baseState again until that coroutine finishes.
    /// </summary>
    private bool canDrawHolster = true;
    /// <summary>
    /// False for the 1.1 s between a bow shot starting and its arrow clone launching in
    /// CreateAndFireArrowS, so a held button cannot start overlapping shots.
    /// </summary>
    private bool canFireArrow = true;
    /// <summary>
    /// Extra wait after the mesh swap in DrawHolster before canDrawHolster is restored. With the
    /// usual 0.3 s swap delay, the default 0.5 s blocks another draw or sheathe for 0.8 s in total.
    /// </summary>
    public float coolDownSec_DrawHolster = 0.5f;
    /// <summary>
    /// Wait at the end of NextWeapon after the weapon index has moved on.
    /// </summary>
    public float coolDownSec_NextWeapon = 0.1f;

    /// <summary>
    /// Layers the centre-screen raycast in the shuriken and arrow launches may hit; colliders on
    /// other layers are passed through.
    /// </summary>
    public LayerMask StarArrowLayerMask;
    public AudioClip arrowStarFire;
    public AudioClip SwordSwing;
    public AudioClip exhaustedHit;
    public AudioClip dieSound;
    public AudioClip weaponBlockSound;
    public GameObject Blood;
    public GameObject weaponBlockParticlePrefab;
    public GameObject weaponBlockParticlePlace;
    //	The move forward speed
    public float v;
    public float h;
    public float MX;
    /// <summary>
    /// switchWeapon shows and hides the touch pad reached through this bridge.
    /// </summary>
    public mobileInputBridge mMobileInputBridge;
    //	The animator
    private Animator animator;
    /// <summary>
    /// Shared by both launch coroutines, which overwrite them each time they raycast.
    /// </summary>
    private RaycastHit hit;
    private Ray ray;
    /// <summary>
    /// Time of the last shuriken throw in real seconds. It starts at zero, so the first throw is
    /// allowed once one real second has passed since startup.
    /// </summary>
    private float lastStarFireTime;
    public GameObject gameManager;

    /// <summary>
    /// Each input setter stores its flag and immediately runs a full FixedUpdate pass. Block, draw
    /// and attack logic therefore react in the same frame as the input, on top of the regular
    /// physics-step call.
    /// </summary>
    public bool DoBlock
    {
        get
        {
            return doBlock;
        }
        set
        {
            doBlock = value;
            FixedUpdate();
        }
    }

    public bool DoAtk1
    {
        get
        {
            return doAtk1;
        }
        set
        {
            doAtk1 = value;
            FixedUpdate();
        }
    }

    public bool DoAtk2
    {
        get
        {
            return doAtk2;
        }
        set
        {
            doAtk2 = value;
            FixedUpdate();
        }
    }

    public bool DoCombat
    {
        get
        {
            return doCombat;
        }
        set
        {
            doCombat = value;
            FixedUpdate();
        }
    }

    public float H
    {
        get { return h; }
        set { h = value; }
    }
    public float V
    {
        get { return v; }
        set { v = value; }
    }

    /// <summary>
    /// Asks the game manager for the enemy nearest to this transform and hands the power-up sender
    /// to that enemy's AI. When no enemy is returned, nothing happens.
    /// </summary>
    public void onPowerButtonClicked(fill_powerUp sender)
    {
        Transform nearEnemy = gameManager.GetComponent<NinjaGamePlayManager>().getNearestEnemy(transform);
        if (nearEnemy != null)
        {
            nearEnemy.GetComponent<DoneEnemyAI>().onPowerButtonClicked(sender);
        }
    }

    /// <summary>
    /// Falls back to a Weapons component on the same object when none was assigned. It then hides
    /// every weapon mesh and applies the weapon chosen in the inspector, so camera, controls and
    /// holsters start out consistent.
    /// </summary>
    void Start()
    {
        if (!weapons)
        {
            weapons = GetComponent<Weapons>();
        }
        weapons.HideAllWeapons();
        switchWeapon(weaponState);
    }

    /// <summary>
    /// Ranged weapons (Bow and star) lower both camera mouse sensitivities to 1.4 and put the
    /// controller into aiming mode. Every other weapon, None included, restores 3 and turns aiming
    /// off.
    /// </summary>
    public void setCameraStateForWeapon()
    {
        if (weaponState == WeaponState.Bow || weaponState == WeaponState.star)
        {
            cam.GetComponent<TPCamera>().xMouseSensitivity = 1.4f;
            cam.GetComponent<TPCamera>().yMouseSensitivity = 1.4f;
            GetComponent<ThirdPersonController>().aiming = true;
        }
        else
        {
            cam.GetComponent<TPCamera>().xMouseSensitivity = 3f;
            cam.GetComponent<TPCamera>().yMouseSensitivity = 3f;
            GetComponent<ThirdPersonController>().aiming = false;
        }
    }


    /// <summary>
    /// Order matters: camera and touch-pad setup follow the requested weapon, and
    /// initWeaponSetupForLevel may afterwards move weaponState past a weapon whose holster is
    /// missing.
    /// </summary>
    public void switchWeapon(WeaponState weaponState_)
    {
        //	Add your new weapon here
        weaponState = weaponState_;
        setCameraStateForWeapon();
        // This method shows the ammo panel for ranged weapons and leaves it as it is for the
        // others. The touch pad is shown for ranged weapons and hidden otherwise.
        if (weaponState == WeaponState.Bow || weaponState == WeaponState.star)
        {
            ammo_panel.SetActive(true);
            mMobileInputBridge.touchPad.gameObject.SetActive(true);
        }
        else
        {
            mMobileInputBridge.touchPad.gameObject.SetActive(false);
        }


        // Both sword modes share the right-hand sword object, so its hit power is rewritten on
        // each switch: 14 for the single sword, 39 for the pair. Other weapons leave the value as
        // it was.
        if (weaponState == NewControl.WeaponState.Sword)
        {
            weapons.sword_Hand.GetComponent<NinjaWeaponHitPower>().hitPower = 14;
        }
        else if (weaponState == NewControl.WeaponState.two_handed_swords)
        {
            weapons.sword_Hand.GetComponent<NinjaWeaponHitPower>().hitPower = 39;
        }
        initWeaponSetupForLevel();
    }
    /// <summary>
    /// Only acts while sheathed: it hides every weapon, then shows the holster meshes for the
    /// current weapon. The checks run in enum order, so when a holster is missing, weaponState += 1
    /// lets the next check handle the following weapon in the same call. Example: Sword without a
    /// sword holster falls through to Bow.
    /// </summary>
    public void initWeaponSetupForLevel()
    {
        if (baseState == NewControl.BaseState.Base)
        {
            weapons.HideAllWeapons();
            if (weaponState == NewControl.WeaponState.Sword)
            {
                if (weapons.sword_Holster == null)
                {
                    weaponState += 1;
                }
                else
                {
                    if (weapons.sword_Holster)
                    {
                        weapons.sword_Holster.GetComponent<Renderer>().enabled = true;
                    }
                }
            }
            if (weaponState == NewControl.WeaponState.Bow)
            {
                if (weapons.bow_Holster == null)
                {
                    weaponState += 1;
                }
                else
                {
                    if (weapons.bow_Holster)
                    {
                        weapons.bow_Holster.GetComponent<Renderer>().enabled = true;
                    }
                    if (weapons.quiver)
                    {
                        weapons.quiver.GetComponent<Renderer>().enabled = true;
                    }
                }
            }
            if (weaponState == NewControl.WeaponState.star)
            {
                if (weapons.star_Holster == null)
                {
                    weaponState += 1;
                }
                else
                {
                    if (weapons.star_Holster)
                    {
                        weapons.star_Holster.GetComponent<Renderer>().enabled = true;
                    }
                }
            }
            if (weaponState == NewControl.WeaponState.two_handed_swords)
            {
                // The paired weapons need both holsters; if either is missing, the pair is skipped
                // in favour of the next weapon.
                if (weapons.sword_Holster == null || weapons.leftSword_holster == null)
                {
                    weaponState += 1;
                }
                else
                {
                    if (weapons.sword_Holster)
                    {
                        weapons.sword_Holster.GetComponent<Renderer>().enabled = true;
                    }
                    if (weapons.leftSword_holster)
                    {
                        weapons.leftSword_holster.GetComponent<Renderer>().enabled = true;
                    }
                }
            }
            if (weaponState == NewControl.WeaponState.two_handed_kamas)
            {
                if (weapons.kama_left_holster == null || weapons.kama_right_Holster == null)
                {
                    weaponState += 1;
                }
                else
                {
                    if (weapons.kama_left_holster)
                    {
                        weapons.kama_left_holster.GetComponent<Renderer>().enabled = true;
                    }
                    if (weapons.kama_right_Holster)
                    {
                        weapons.kama_right_Holster.GetComponent<Renderer>().enabled = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs on each physics step and also from every input property setter. The order is layer 3
    /// weight, then hit colliders, then block, then the sheathed or drawn logic. The colliders
    /// therefore follow the animator state as it stood before this step's parameter changes.
    /// </summary>
    void FixedUpdate()
    {
        //	Cache the animator
        if (!animator)
        {
            animator = GetComponent<Animator>();
        }
        //	Check the layer weight
        if (animator.isInitialized && !animator.IsInTransition(3))
        {
            if (animator.GetCurrentAnimatorStateInfo(3).IsName("EMPTY_IDLE"))
            {
                animator.SetLayerWeight(3, 0f);
            }
            else
            {
                animator.SetLayerWeight(3, 1f);
            }
        }
        checkStateAndEnableDisableCollider();
        _Block();
        //	Perform a respective function depending on the player state
        switch (baseState)
        {
            case NewControl.BaseState.Base:
                _Base();
                break;
            case NewControl.BaseState.Combat:
                _Combat();
                break;
        }

    }

    /// <summary>
    /// After sec seconds, shows the renderer passed as on and hides off, then waits
    /// coolDownSec_DrawHolster before allowing another draw. Callers pass the hand mesh as on when
    /// drawing and the holster as on when sheathing. The bow shot reuses it for the arrow meshes,
    /// which also blocks drawing meanwhile. Both waits run in scaled time.
    /// </summary>
    IEnumerator DrawHolster(float sec, Renderer on, Renderer off)
    {
        canDrawHolster = false;
        yield return new WaitForSeconds(sec);
        on.enabled = true;
        off.enabled = false;
        yield return new WaitForSeconds(coolDownSec_DrawHolster);
        canDrawHolster = true;
    }

    /// <summary>
    /// Requests the block animation while DoBlock is set and layer 3 is not already in a
    /// block-tagged state. It clears the request as soon as DoBlock is released; once blocking, the
    /// parameter is left untouched.
    /// </summary>
    void _Block()
    {
        if (!animator)
        {
            animator = GetComponent<Animator>();
        }
        AnimatorStateInfo t_AnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(3);
        if (DoBlock && !t_AnimatorStateInfo.IsTag("block"))
        {

            animator.SetBool("block", true);
        }
        if (!DoBlock)
        {

            animator.SetBool("block", false);
        }
    }

    /// <summary>
    /// Runs while the weapon is drawn. A DoCombat press with canDrawHolster set sheathes the
    /// current weapon: the holster mesh reappears after the delay, the animator flag is cleared and
    /// baseState returns to Base. Fatality and attack parameters are handled next, then ranged
    /// shots are launched.
    /// </summary>
    void _Combat()
    {
        //	Cache the animator
        if (!animator)
        {
            animator = GetComponent<Animator>();
        }
        if (doCombat && canDrawHolster)
        {
            if (weaponState == NewControl.WeaponState.star)
            {
                StartCoroutine(DrawHolster(0.3f, weapons.star_Holster.GetComponent<Renderer>(), weapons.star_Hand.GetComponent<Renderer>()));
                //	Tell the animator
                animator.SetBool("Star", false);
                //	Tell the script
                baseState = NewControl.BaseState.Base;
            }
            else if (weaponState == NewControl.WeaponState.Sword)
            {
                StartCoroutine(DrawHolster(0.3f, weapons.sword_Holster.GetComponent<Renderer>(), weapons.sword_Hand.GetComponent<Renderer>()));
                //	Tell the animator
                animator.SetBool("Sword", false);
                //	Tell the script
                baseState = NewControl.BaseState.Base;
            }
            else if (weaponState == NewControl.WeaponState.Bow)
            {
                // The bow uses a 0.6 s swap delay when sheathing, twice the 0.3 s used when
                // drawing it.
                StartCoroutine(DrawHolster(0.6f, weapons.bow_Holster.GetComponent<Renderer>(), weapons.bow_Hand.GetComponent<Renderer>()));
                //	Tell the animator
                animator.SetBool("Bow", false);
                //	Tell the script
                baseState = NewControl.BaseState.Base;
            }
            else if (weaponState == NewControl.WeaponState.two_handed_swords)
            {
                // Paired weapons start one DrawHolster per hand. Both run at the same time, and
                // each clears and later restores canDrawHolster, so the flag comes back when both
                // have finished.
                StartCoroutine(DrawHolster(0.3f, weapons.leftSword_holster.GetComponent<Renderer>(), weapons.leftSword_hand.GetComponent<Renderer>()));
                animator.SetBool("two_handed", false);

                StartCoroutine(DrawHolster(0.3f, weapons.sword_Holster.GetComponent<Renderer>(), weapons.sword_Hand.GetComponent<Renderer>()));
                animator.SetBool("two_handed", false);
                //	Tell the script
                baseState = NewControl.BaseState.Base;
            }
            else if (weaponState == NewControl.WeaponState.two_handed_kamas)
            {
                StartCoroutine(DrawHolster(0.3f, weapons.kama_left_holster.GetComponent<Renderer>(), weapons.kama_left_hand.GetComponent<Renderer>()));
                animator.SetBool("two_handed", false);

                StartCoroutine(DrawHolster(0.3f, weapons.kama_right_Holster.GetComponent<Renderer>(), weapons.kama_right_Hand.GetComponent<Renderer>()));
                animator.SetBool("two_handed", false);
                //	Tell the script
                baseState = NewControl.BaseState.Base;
            }
        }
        // The layer 3 state is read once here and used by all the attack checks below, even after
        // this call changes parameters.
        AnimatorStateInfo t_AnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(3);
        // When fatality layer 5 is fully weighted and not blending, a state tagged Fatality ends
        // once it is past 95 % of its length (Fatality2 past 98.5 %). Its flag is then cleared and
        // the layer weight dropped to 0.
        if (!animator.IsInTransition(5) && animator.GetLayerWeight(5) == 1f)
        {
            AnimatorStateInfo t_AnimatorStateInfo2 = animator.GetCurrentAnimatorStateInfo(5);
            if (t_AnimatorStateInfo2.IsTag("Fatality") && t_AnimatorStateInfo2.normalizedTime > 0.95f)
            {
                animator.SetBool("Fatality", false);
                animator.SetLayerWeight(5, 0f);
            }
        }
        if (!animator.IsInTransition(5) && animator.GetLayerWeight(5) == 1f)
        {
            AnimatorStateInfo t_AnimatorStateInfo2 = animator.GetCurrentAnimatorStateInfo(5);
            if (t_AnimatorStateInfo2.IsTag("Fatality2") && t_AnimatorStateInfo2.normalizedTime > 0.985f)
            {
                animator.SetBool("Fatality2", false);
                animator.SetLayerWeight(5, 0f);
            }
        }

        //	Return if there is a transition
        if (!animator.IsInTransition(3))
        {
            // For swords and kamas, Attack1 is raised while the button is held and the current
            // state is not already tagged Attack1. It is lowered once an Attack1, Attack2 or
            // Attack3 state is past 40 % of its length with the button up. Example: releasing at
            // 30 % keeps Attack1 set until the 40 % mark of that state.
            if (animator.GetBool("Sword") || animator.GetBool("two_handed"))
            {
                if (DoAtk1 && !t_AnimatorStateInfo.IsTag("Attack1"))
                {
                    //	Tell the animator
                    animator.SetBool("Attack1", true);
                }
                if (t_AnimatorStateInfo.IsTag("Attack1") && t_AnimatorStateInfo.normalizedTime > 0.4f && !doAtk1)
                {
                    animator.SetBool("Attack1", false);
                }
                if (t_AnimatorStateInfo.IsTag("Attack2") || t_AnimatorStateInfo.IsTag("Attack3"))
                {
                    if (t_AnimatorStateInfo.normalizedTime > 0.4f && !doAtk1)
                    {
                        animator.SetBool("Attack1", false);
                    }
                }
                //	The secondary weapon function (properties left to set depending on weapon)
                if (DoAtk2 && !t_AnimatorStateInfo.IsTag("Attack2"))
                {
                    //	Tell the animator
                    animator.SetBool("Attack2", true);
                }

                // Attack2 is raised the same way from DoAtk2 and lowered past 40 % of an
                // Attack2-tagged state once DoAtk2 is released.
                if (t_AnimatorStateInfo.IsTag("Attack2") && t_AnimatorStateInfo.normalizedTime > 0.4f && !doAtk2)
                {
                    animator.SetBool("Attack2", false);
                }
            }

            // Shuriken attacks key off the state named ThrowStar.
            if (animator.GetBool("Star"))
            {
                if (DoAtk1 && !t_AnimatorStateInfo.IsName("ThrowStar"))
                {
                    animator.SetBool("Attack1", true);
                }
                else if (t_AnimatorStateInfo.IsName("ThrowStar") && t_AnimatorStateInfo.normalizedTime > 0.4f && !doAtk1)
                {
                    animator.SetBool("Attack1", false);
                }
            }
            // The bow raises Attack1 while DoAtk1 is held and the state is not named Bow. It
            // lowers it only past 40 % of the state named bow_shoot with the button up.
            if (animator.GetBool("Bow"))
            {
                if (DoAtk1 && !t_AnimatorStateInfo.IsName("Bow"))
                {
                    animator.SetBool("Attack1", true);
                }
                else if (t_AnimatorStateInfo.IsName("bow_shoot") && t_AnimatorStateInfo.normalizedTime > 0.4f && !doAtk1)
                {
                    animator.SetBool("Attack1", false);
                }
            }
        }

        // The bow shot runs outside the transition check. The visible arrow meshes are swapped
        // through DrawHolster and a clone is launched 1.1 s later; canFireArrow stops a held
        // button from starting another shot before then.
        if (weaponState == NewControl.WeaponState.Bow && DoAtk1 && canFireArrow && !t_AnimatorStateInfo.IsName("bow_shoot"))
        {
            StartCoroutine(DrawHolster(0.3f, weapons.arrow_object.transform.GetChild(0).GetComponent<MeshRenderer>(), weapons.arrow_Holster.transform.GetChild(0).GetComponent<MeshRenderer>()));
            StartCoroutine(CreateAndFireArrowS(1.1f, weapons.arrow_object));
        }
        // Shuriken throws are limited by real time, which Time.timeScale does not affect: at most
        // one per second. Example: a throw at 10.0 s blocks further throws until 11.0 s, even
        // while Die has slowed time to half.
        if (weaponState == NewControl.WeaponState.star && DoAtk1 && !t_AnimatorStateInfo.IsName("ThrowStar"))
        {
            float now = Time.realtimeSinceStartup;
            if (now - lastStarFireTime >= 1.0f)
            {
                lastStarFireTime = Time.realtimeSinceStartup;
                StartCoroutine(CreateAndFireStar(0.3f, weapons.star_Hand));
            }
        }
    }

    /// <summary>
    /// Runs while sheathed. A DoCombat press with canDrawHolster set draws the current weapon: the
    /// hand mesh appears and the holster hides after the delay (0.37 s for pairs, 0.3 s otherwise).
    /// The matching animator flag is set and baseState becomes Combat. With weaponState None
    /// nothing changes.
    /// </summary>
    void _Base()
    {
        //	Cache the animator
        if (!animator)
        {
            animator = GetComponent<Animator>();
        }
        if (doCombat && canDrawHolster)
        {

            if (weaponState == NewControl.WeaponState.star)
            {
                StartCoroutine(DrawHolster(0.3f, weapons.star_Hand.GetComponent<Renderer>(), weapons.star_Holster.GetComponent<Renderer>()));
                //	Tell the animator
                animator.SetBool("Star", true);
                //	Tell the script
                baseState = NewControl.BaseState.Combat;
            }
            else if (weaponState == NewControl.WeaponState.Sword)
            {
                StartCoroutine(DrawHolster(0.3f, weapons.sword_Hand.GetComponent<Renderer>(), weapons.sword_Holster.GetComponent<Renderer>()));
                //	Tell the animator
                animator.SetBool("Sword", true);
                //	Tell the script
                baseState = NewControl.BaseState.Combat;
            }
            else if (weaponState == NewControl.WeaponState.Bow)
            {
                StartCoroutine(DrawHolster(0.3f, weapons.bow_Hand.GetComponent<Renderer>(), weapons.bow_Holster.GetComponent<Renderer>()));
                //	Tell the animator
                animator.SetBool("Bow", true);
                //	Tell the script
                baseState = NewControl.BaseState.Combat;
            }
            else if (weaponState == NewControl.WeaponState.two_handed_swords)
            {
                //	Tell the animator
                animator.SetBool("two_handed", true);
                StartCoroutine(DrawHolster(0.37f, weapons.sword_Hand.GetComponent<Renderer>(), weapons.sword_Holster.GetComponent<Renderer>()));
                StartCoroutine(DrawHolster(0.37f, weapons.leftSword_hand.GetComponent<Renderer>(), weapons.leftSword_holster.GetComponent<Renderer>()));
                //	Tell the script
                baseState = NewControl.BaseState.Combat;
            }
            else if (weaponState == NewControl.WeaponState.two_handed_kamas)
            {
                //	Tell the animator
                animator.SetBool("two_handed", true);
                StartCoroutine(DrawHolster(0.37f, weapons.kama_left_hand.GetComponent<Renderer>(), weapons.kama_left_holster.GetComponent<Renderer>()));
                StartCoroutine(DrawHolster(0.37f, weapons.kama_right_Hand.GetComponent<Renderer>(), weapons.kama_right_Holster.GetComponent<Renderer>()));
                //	Tell the script
                baseState = NewControl.BaseState.Combat;
            }
        }
    }

    /// <summary>
    /// After sec seconds, clones the in-hand shuriken with its parent, scale and local pose, so it
    /// starts exactly where the held one is. It is then fired at whatever the camera centre ray
    /// hits on StarArrowLayerMask; without a hit, the clone stays parented to the hand. Either way
    /// it is destroyed 1.5 s after the launch step.
    /// </summary>
    IEnumerator CreateAndFireStar(float sec, GameObject inHand)
    {
        yield return new WaitForSeconds(sec);

        weapons.arrow_object.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;

        GameObject newShuriken = Instantiate(inHand, inHand.transform.position, inHand.transform.rotation);

        // Puts the clone on layer 16 and turns off collisions between layers 8 and 16 for the
        // whole physics scene, not just for this object.
        newShuriken.layer = 16;
        Physics.IgnoreLayerCollision(8, 16);

        newShuriken.transform.parent = inHand.transform.parent;
        newShuriken.transform.localScale = inHand.transform.localScale;
        newShuriken.transform.localRotation = inHand.transform.localRotation;
        newShuriken.transform.localPosition = inHand.transform.localPosition;
        newShuriken.gameObject.SetActive(true);
        newShuriken.transform.GetComponent<SkinnedMeshRenderer>().enabled = true;



        // Viewport point (0.5, 0.5) is the screen centre. With raycastStartDistance at 0, the ray
        // starts at the camera origin and runs along the camera's forward axis with no range
        // limit.
        ray = cam.transform.GetComponent<Camera>().ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));

        float raycastStartDistance = 0;

        if (Physics.Raycast(ray.origin + cam.transform.TransformDirection(Vector3.forward) * raycastStartDistance, cam.transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, StarArrowLayerMask))
        {
            Debug.DrawRay(ray.origin + cam.transform.TransformDirection(Vector3.forward) * raycastStartDistance, ray.direction * 10);
            if (hit.collider)
            {
                GetComponentInChildren<AudioSource>().clip = arrowStarFire;
                GetComponentInChildren<AudioSource>().Play();
                Debug.Log("Colliding  " + hit.collider.name);
                newShuriken.transform.GetChild(0).gameObject.SetActive(true);
                // The clone is aimed at the hit point and detached before moving, so it flies in
                // world space instead of following the hand. iTween moves it linearly at speed 30,
                // and the pending shuriken count drops by one only for throws whose ray hit
                // something.
                newShuriken.transform.LookAt(hit.point);
                newShuriken.transform.parent = null;
                iTween.MoveTo(newShuriken.gameObject, iTween.Hash("position", hit.point, "speed", 30f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
                GameConstants.AddToPendingShurrikens(-1);
                newShuriken.GetComponent<BoxCollider>().enabled = true;
            }

        }

        // Destruction is not tied to arrival: at speed 30 over 1.5 s the clone covers about 45
        // units, so a target farther away is removed before it is reached.
        yield return new WaitForSeconds(1.5f);
        Destroy(newShuriken);
    }

    /// <summary>
    /// Bow counterpart of CreateAndFireStar. It waits sec seconds with canFireArrow cleared, clones
    /// the arrow object into the hand pose, and on a raycast hit detaches it, moves it at speed 60
    /// and decrements the pending arrows.
    /// </summary>
    IEnumerator CreateAndFireArrowS(float sec, GameObject inHand)
    {
        // Launch waits 1.1 s after the shot starts; until then no other arrow is fired.
        canFireArrow = false;
        yield return new WaitForSeconds(sec);
        canFireArrow = true;

        weapons.arrow_object.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;

        GameObject newArrow = Instantiate(inHand, inHand.transform.position, inHand.transform.rotation);
        newArrow.transform.parent = inHand.transform.parent;
        newArrow.transform.localScale = inHand.transform.localScale;
        newArrow.transform.localRotation = inHand.transform.localRotation;
        newArrow.transform.localPosition = inHand.transform.localPosition;
        newArrow.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;

        ray = cam.transform.GetComponent<Camera>().ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));

        float raycastStartDistance = 0;

        if (Physics.Raycast(ray.origin + cam.transform.TransformDirection(Vector3.forward) * raycastStartDistance, cam.transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, StarArrowLayerMask))
        {
            if (hit.collider)
            {
                GetComponentInChildren<AudioSource>().clip = arrowStarFire;
                GetComponentInChildren<AudioSource>().Play();
                // Child 0 carries the mesh shown before launch; that child's own first child is
                // switched on only when the ray hit something.
                newArrow.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                newArrow.transform.LookAt(hit.point);
                newArrow.transform.parent = null;
                iTween.MoveTo(newArrow.gameObject, iTween.Hash("position", hit.point, "speed", 60f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
                GameConstants.AddToPendingArrows(-1);
                newArrow.GetComponent<BoxCollider>().enabled = true;
            }

        }

        // At speed 60 over 1.5 s, the arrow covers about 90 units before it is destroyed.
        yield return new WaitForSeconds(1.5f);
        Destroy(newArrow);
    }

    /// <summary>
    /// Steps to the next weapon while sheathed, skipping Sword or Bow when its holster is missing,
    /// then waits coolDownSec_NextWeapon. initWeaponSetupForLevel is called in both states but only
    /// changes anything when baseState is Base.
    /// </summary>
    IEnumerator NextWeapon()
    {
        if (baseState == BaseState.Base)
        {

            weaponState += 1;
            if (weaponState == NewControl.WeaponState.Sword)
            {
                if (weapons.sword_Holster == null)
                {
                    weaponState += 1;
                }
                else
                {
                    if (weapons.sword_Hand)
                    {
                        weapons.sword_Hand.GetComponent<Renderer>().enabled = false;
                    }
                    if (weapons.sword_Holster)
                    {
                        weapons.sword_Holster.GetComponent<Renderer>().enabled = true;
                    }
                    if (weapons.bow_Hand)
                    {
                        weapons.bow_Hand.GetComponent<Renderer>().enabled = false;
                    }
                    if (weapons.bow_Holster)
                    {
                        weapons.bow_Holster.GetComponent<Renderer>().enabled = false;
                    }
                    if (weapons.bow_Quiver)
                    {
                        weapons.bow_Quiver.GetComponent<Renderer>().enabled = false;
                    }
                }
            }
            if (weaponState == NewControl.WeaponState.Bow)
            {
                if (weapons.bow_Holster == null)
                {
                    weaponState += 1;
                }
                else
                {
                    if (weapons.sword_Hand)
                    {
                        weapons.sword_Hand.GetComponent<Renderer>().enabled = false;
                    }
                    if (weapons.sword_Holster)
                    {
                        weapons.sword_Holster.GetComponent<Renderer>().enabled = false;
                    }
                    if (weapons.bow_Hand)
                    {
                        weapons.bow_Hand.GetComponent<Renderer>().enabled = false;
                    }
                    if (weapons.bow_Holster)
                    {
                        weapons.bow_Holster.GetComponent<Renderer>().enabled = true;
                    }
                    if (weapons.bow_Quiver)
                    {
                        weapons.bow_Quiver.GetComponent<Renderer>().enabled = true;
                    }
                }
            }
            // Enum.GetValues counts 6 members, so any value above 5 wraps to None.
            if ((int)weaponState > Enum.GetValues(typeof(NewControl.WeaponState)).Length - 1)
            {
                weaponState = WeaponState.None;
            }
            yield return new WaitForSeconds(coolDownSec_NextWeapon);
        }
        initWeaponSetupForLevel();
    }

    /// <summary>
    /// Every call first disables all four melee colliders, so a collider is live only in a step
    /// where a branch below turns it on again. Fatality states on layer 5 enable the right kama or
    /// sword with a tinted trail until 95 % of the state. Layer 3 attacks open each weapon's
    /// collider and trail between 25 % and 60 % of the attack.
    /// </summary>
    void checkStateAndEnableDisableCollider()
    {
        disableAllColiders();
        if (!animator.IsInTransition(5) && animator.GetLayerWeight(5) == 1f)
        {
            AnimatorStateInfo t_AnimatorStateInfo2 = animator.GetCurrentAnimatorStateInfo(5);
            if (weaponState == NewControl.WeaponState.two_handed_kamas)
            {
                if (t_AnimatorStateInfo2.IsTag("Fatality") || t_AnimatorStateInfo2.IsTag("Fatality2"))
                {
                    if (t_AnimatorStateInfo2.normalizedTime < 0.95f)
                    {
                        weapons.kama_right_Hand.GetComponent<BoxCollider>().enabled = true;
                        weapons.kama_right_Hand.transform.GetChild(0).gameObject.SetActive(true);
                        weapons.kama_right_Hand.transform.GetChild(0).GetComponent<Xft.XWeaponTrail>().MyColor = new Color(0.82f, 0.88f, 0.214f);
                    }
                    else
                    {
                        weapons.kama_right_Hand.transform.GetChild(0).gameObject.SetActive(false);
                        weapons.kama_right_Hand.transform.GetChild(0).GetComponent<Xft.XWeaponTrail>().MyColor = Color.white;
                    }
                }
                else
                {
                    weapons.kama_right_Hand.transform.GetChild(0).gameObject.SetActive(false);
                    weapons.kama_right_Hand.transform.GetChild(0).GetComponent<Xft.XWeaponTrail>().MyColor = Color.white;
                }
            }
            else if (weaponState == NewControl.WeaponState.two_handed_swords || weaponState == NewControl.WeaponState.Sword)
            {
                if (t_AnimatorStateInfo2.IsTag("Fatality") || t_AnimatorStateInfo2.IsTag("Fatality2"))
                {
                    if (t_AnimatorStateInfo2.normalizedTime < 0.95f)
                    {
                        weapons.sword_Hand.GetComponent<BoxCollider>().enabled = true;
                        weapons.sword_Hand.transform.GetChild(0).gameObject.SetActive(true);
                        weapons.sword_Hand.transform.GetChild(0).GetComponent<Xft.XWeaponTrail>().MyColor = new Color(0.82f, 0.88f, 0.214f);
                    }
                    else
                    {
                        weapons.sword_Hand.transform.GetChild(0).gameObject.SetActive(false);
                        weapons.sword_Hand.transform.GetChild(0).GetComponent<Xft.XWeaponTrail>().MyColor = Color.white;
                    }
                }
                else
                {
                    weapons.sword_Hand.transform.GetChild(0).gameObject.SetActive(false);
                    weapons.sword_Hand.transform.GetChild(0).GetComponent<Xft.XWeaponTrail>().MyColor = Color.white;
                }
            }
        }


        if (!animator)
        {
            animator = GetComponent<Animator>();
        }
        // While layer 3 is blending, the attack checks are skipped, and the colliders stay off
        // from the reset above.
        if (animator.IsInTransition(3))
        {
            return;
        }
        AnimatorStateInfo t_AnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(3);

        // With kamas, Attack1 uses the left kama, Attack2 the right one, and Attack3 both.
        if (weaponState == NewControl.WeaponState.two_handed_kamas)
        {
            if (t_AnimatorStateInfo.IsTag("Attack1") )
            {
                // normalizedTime counts completed loops in its integer part, so the 0.25–0.6
                // window only opens during the first pass of a state. Example: for a 1 s clip, the
                // collider is live from 0.25 s to 0.6 s.
                if (t_AnimatorStateInfo.normalizedTime >= 0.25f && t_AnimatorStateInfo.normalizedTime <= 0.6f)
                {
                    weapons.kama_left_hand.GetComponent<BoxCollider>().enabled = true;
                    weapons.kama_left_hand.transform.GetChild(0).gameObject.SetActive(true);
                    GetComponentInChildren<AudioSource>().clip = SwordSwing;
                    GetComponentInChildren<AudioSource>().Play();
                }
                else
                {
                    weapons.kama_left_hand.GetComponent<BoxCollider>().enabled = false;
                    weapons.kama_left_hand.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            else if (t_AnimatorStateInfo.IsTag("Attack2"))
            {
                if (t_AnimatorStateInfo.normalizedTime >= 0.25f && t_AnimatorStateInfo.normalizedTime <= 0.6f)
                {
                    weapons.kama_right_Hand.GetComponent<BoxCollider>().enabled = true;
                    weapons.kama_right_Hand.transform.GetChild(0).gameObject.SetActive(true);
                    GetComponentInChildren<AudioSource>().clip = SwordSwing;
                    GetComponentInChildren<AudioSource>().Play();
                }
                else
                {
                    weapons.kama_right_Hand.GetComponent<BoxCollider>().enabled = false;
                    weapons.kama_right_Hand.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            if (t_AnimatorStateInfo.IsTag("Attack3"))
            {
                if (t_AnimatorStateInfo.normalizedTime >= 0.25f && t_AnimatorStateInfo.normalizedTime <= 0.6f)
                {
                    weapons.kama_left_hand.GetComponent<BoxCollider>().enabled = true;
                    weapons.kama_left_hand.transform.GetChild(0).gameObject.SetActive(true);
                    GetComponentInChildren<AudioSource>().clip = SwordSwing;
                    GetComponentInChildren<AudioSource>().Play();
                }
                else
                {
                    weapons.kama_left_hand.GetComponent<BoxCollider>().enabled = false;
                    weapons.kama_left_hand.transform.GetChild(0).gameObject.SetActive(false);
                }
                if (t_AnimatorStateInfo.normalizedTime >= 0.25f && t_AnimatorStateInfo.normalizedTime <= 0.6f)
                {
                    weapons.kama_right_Hand.GetComponent<BoxCollider>().enabled = true;
                    weapons.kama_right_Hand.transform.GetChild(0).gameObject.SetActive(true);
                    GetComponentInChildren<AudioSource>().clip = SwordSwing;
                    GetComponentInChildren<AudioSource>().Play();
                }
                else
                {
                    weapons.kama_right_Hand.GetComponent<BoxCollider>().enabled = false;
                    weapons.kama_right_Hand.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
        else if (weaponState == NewControl.WeaponState.Sword)
        {
            // The single sword uses its one collider for both Attack1 and Attack2.
            if (t_AnimatorStateInfo.IsTag("Attack1") || t_AnimatorStateInfo.IsTag("Attack2"))
            {
                if (t_AnimatorStateInfo.normalizedTime >= 0.25f && t_AnimatorStateInfo.normalizedTime <= 0.6f)
                {
                    weapons.sword_Hand.GetComponent<BoxCollider>().enabled = true;
                    weapons.sword_Hand.transform.GetChild(0).gameObject.SetActive(true);
                    GetComponentInChildren<AudioSource>().clip = SwordSwing;
                    GetComponentInChildren<AudioSource>().Play();
                }
                else
                {
                    weapons.sword_Hand.GetComponent<BoxCollider>().enabled = false;
                    weapons.sword_Hand.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
        else if (weaponState == NewControl.WeaponState.two_handed_swords)
        {
            // With paired swords, Attack1 uses the left sword, Attack2 the right-hand sword, and
            // Attack3 both.
            if (t_AnimatorStateInfo.IsTag("Attack1"))
            {
                if (t_AnimatorStateInfo.normalizedTime >= 0.25f && t_AnimatorStateInfo.normalizedTime <= 0.6f)
                {
                    weapons.leftSword_hand.GetComponent<BoxCollider>().enabled = true;
                    weapons.leftSword_hand.transform.GetChild(0).gameObject.SetActive(true);
                    GetComponentInChildren<AudioSource>().clip = SwordSwing;
                    GetComponentInChildren<AudioSource>().Play();
                }
                else
                {
                    weapons.leftSword_hand.GetComponent<BoxCollider>().enabled = false;
                    weapons.leftSword_hand.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            else if (t_AnimatorStateInfo.IsTag("Attack2"))
            {
                if (t_AnimatorStateInfo.normalizedTime >= 0.25f && t_AnimatorStateInfo.normalizedTime <= 0.6f)
                {
                    weapons.sword_Hand.GetComponent<BoxCollider>().enabled = true;
                    weapons.sword_Hand.transform.GetChild(0).gameObject.SetActive(true);
                    GetComponentInChildren<AudioSource>().clip = SwordSwing;
                    GetComponentInChildren<AudioSource>().Play();
                }
                else
                {
                    weapons.sword_Hand.GetComponent<BoxCollider>().enabled = false;
                    weapons.sword_Hand.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            if (t_AnimatorStateInfo.IsTag("Attack3"))
            {
                if (t_AnimatorStateInfo.normalizedTime >= 0.25f && t_AnimatorStateInfo.normalizedTime <= 0.6f)
                {
                    weapons.leftSword_hand.GetComponent<BoxCollider>().enabled = true;
                    weapons.leftSword_hand.transform.GetChild(0).gameObject.SetActive(true);
                    GetComponentInChildren<AudioSource>().clip = SwordSwing;
                    GetComponentInChildren<AudioSource>().Play();
                }
                else
                {
                    weapons.leftSword_hand.GetComponent<BoxCollider>().enabled = false;
                    weapons.leftSword_hand.transform.GetChild(0).gameObject.SetActive(false);
                }
                if (t_AnimatorStateInfo.normalizedTime >= 0.25f && t_AnimatorStateInfo.normalizedTime <= 0.6f)
                {
                    weapons.sword_Hand.GetComponent<BoxCollider>().enabled = true;
                    weapons.sword_Hand.transform.GetChild(0).gameObject.SetActive(true);
                    GetComponentInChildren<AudioSource>().clip = SwordSwing;
                    GetComponentInChildren<AudioSource>().Play();
                }
                else
                {
                    weapons.sword_Hand.GetComponent<BoxCollider>().enabled = false;
                    weapons.sword_Hand.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// Resets the four melee colliders; the ranged weapons are not touched here. Each referenced
    /// hand object must be assigned, since every one is dereferenced.
    /// </summary>
    void disableAllColiders()
    {
        weapons.kama_left_hand.GetComponent<BoxCollider>().enabled = false;
        weapons.kama_right_Hand.GetComponent<BoxCollider>().enabled = false;
        weapons.sword_Hand.GetComponent<BoxCollider>().enabled = false;
        weapons.leftSword_hand.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Feedback for a blocked hit: plays the block sound, turns toward the attacker when a collider
    /// is given, and spawns the block particle at the anchor's position. The particle is removed
    /// after 0.8 s.
    /// </summary>
    public void blockModeHitTaking(Collider other)
    {
        GetComponentInChildren<AudioSource>().clip = weaponBlockSound;
        GetComponentInChildren<AudioSource>().Play();
        if (other)
        {
            rotateTowardsAttackingEnemy(other);
        }
        GameObject particle = Instantiate(weaponBlockParticlePrefab);
        particle.transform.parent = weaponBlockParticlePlace.transform;
        particle.transform.localPosition = Vector3.zero;
        Destroy(particle, 0.8f);
    }

    /// <summary>
    /// Walks up from the collider's parent until it finds a transform carrying a DoneEnemyAI; the
    /// collider's own transform is not checked. If none is found, the rotation is skipped. After
    /// LookAt, pitch and roll are zeroed, so the player only turns around the vertical axis.
    /// </summary>
    private void rotateTowardsAttackingEnemy(Collider other)
    {
        Transform att_enemyParent = other.transform.parent;

        do
        {
            if (att_enemyParent.GetComponent<DoneEnemyAI>())
            {
                break;
            }
            att_enemyParent = att_enemyParent.transform.parent;
        }
        while (att_enemyParent != null);
        if (att_enemyParent != null)
        {
            transform.LookAt(att_enemyParent.transform.position);
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
        }
    }

    /// <summary>
    /// Plays the hit sound and turns toward the attacker, then spawns blood 1.6 units above the
    /// player's pivot. The blood is parented so it follows the player and is removed after 0.4 s;
    /// then the TakeHit flag is pulsed.
    /// </summary>
    public void TakeHit(Collider other)
    {
        GetComponentInChildren<AudioSource>().clip = exhaustedHit;
        GetComponentInChildren<AudioSource>().Play();
        rotateTowardsAttackingEnemy(other);
        GameObject blood = Instantiate(Blood, gameObject.transform.position + (Vector3.up * 1.6f), gameObject.transform.rotation);
        blood.transform.SetParent(transform);
        Destroy(blood, 0.4f);
        StartCoroutine(TakeHitBool());
    }

    /// <summary>
    /// Same blood effect and animation pulse as the collider overload, without the sound or turning
    /// toward an attacker.
    /// </summary>
    public void TakeHit()
    {
        GameObject blood = Instantiate(Blood, gameObject.transform.position + (Vector3.up * 1.6f), gameObject.transform.rotation);
        blood.transform.SetParent(transform);
        Destroy(blood, 0.4f);
        StartCoroutine(TakeHitBool());
    }

    /// <summary>
    /// Holds the TakeHit animator flag for 0.05 s of scaled time, so the animator sees a short,
    /// trigger-like pulse. At time scale 0.5 that is 0.1 real seconds.
    /// </summary>
    IEnumerator TakeHitBool()
    {
        GetComponent<Animator>().SetBool("TakeHit", true);
        yield return new WaitForSeconds(0.05f);
        GetComponent<Animator>().SetBool("TakeHit", false);
    }

    /// <summary>
    /// Undoes Die: re-enables the animator and capsule collider, returns the rigidbody to physics
    /// with gravity, restores normal time, and reapplies the camera settings for the current
    /// weapon. Re-enabling the collider also lets Die run again.
    /// </summary>
    public void revive()
    {
        if (!animator)
        {
            animator = GetComponent<Animator>();
        }
        animator.enabled = true;
        GetComponent<CapsuleCollider>().enabled = true;
        animator.enabled = true;

        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().useGravity = true;
        Time.timeScale = 1f;

        GetComponent<CapsuleCollider>().enabled = true;
        setCameraStateForWeapon();
    }

    //	On death
    //	Reset general animations
    public void Die()
    {
        if (!animator)
        {
            animator = GetComponent<Animator>();
        }
        // The capsule collider doubles as the alive flag: Die turns it off, so a second call
        // returns early until revive turns it back on.
        if (!GetComponent<CapsuleCollider>().enabled)
        {
            return;
        }
        GetComponentInChildren<AudioSource>().clip = dieSound;
        GetComponentInChildren<AudioSource>().Play();
        // Zeroing the locomotion parameters, freezing the rigidbody and disabling the collider
        // hand the body over to the ragdoll, and the game runs at half speed from here.
        animator.SetFloat("Speed", 0f);
        animator.SetFloat("Direction", 0f);
        animator.SetFloat("VerticalVelocity", 0f);

        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().useGravity = false;
        Time.timeScale = 0.5f;

        GetComponent<CapsuleCollider>().enabled = false;
        GetComponent<Ragdoll>().ActivateRagdoll();

        // The failure screen waits 0.6 s of scaled time, which at time scale 0.5 is 1.2 real
        // seconds.
        StartCoroutine(showFailedScreenDelayed());
    }

    IEnumerator showFailedScreenDelayed()
    {
        yield return new WaitForSeconds(0.6f);
        gameManager.GetComponent<NinjaGamePlayManager>().showFailedScreen();
    }

    /// <summary>
    /// Reads the hit power from the object that deals the damage for the current weapon: left kama,
    /// sword hand, arrow object, in-hand star or left sword. None, or any value outside the named
    /// members, returns 0.
    /// </summary>
    public float currentWeaponHitPower()
    {
        if (weaponState == WeaponState.two_handed_kamas)
        {
            return weapons.kama_left_hand.GetComponent<NinjaWeaponHitPower>().hitPower;
        }
        else if (weaponState == WeaponState.Sword)
        {
            return weapons.sword_Hand.GetComponent<NinjaWeaponHitPower>().hitPower;
        }
        else if (weaponState == WeaponState.Bow)
        {
            return weapons.arrow_object.GetComponent<NinjaWeaponHitPower>().hitPower;
        }
        else if (weaponState == WeaponState.star)
        {
            return weapons.star_Hand.GetComponent<NinjaWeaponHitPower>().hitPower;
        }
        else if (weaponState == WeaponState.two_handed_swords)
        {
            return weapons.leftSword_hand.GetComponent<NinjaWeaponHitPower>().hitPower;
        }
        return 0;
    }
}
