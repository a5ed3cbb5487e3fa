/*
 * Decides whether an enemy sees or is near the player, sharing positions through the
 * DoneLastPlayerSighting component on the GameController object. Each Update first copies a
 * changed shared sighting into personalLastSighting, then runs the sight check. Enemies with a
 * DoneEnemyShooting_pistol component use plain distances: 20 units for sight, and 15 for range,
 * where they also publish the player's position and turn to face them. Other enemies use a view
 * cone plus raycast, hearing through nav path length, and a 2.5-unit range. isPlayerDetectedByHIT
 * lets a hit force detection.
 */
using UnityEngine;
using UnityEngine.AI;

public class DoneEnemySight : MonoBehaviour
{
    public float fieldOfViewAngle = 110f;
    public bool playerInSight;
    public float lengthOfSightRange = 10f;
    public bool isPlayerSpotted;

    public Vector3 personalLastSighting;
    private NavMeshAgent nav;

    private SphereCollider col;
    private Animator anim;
    private DoneLastPlayerSighting lastPlayerSighting;
    public GameObject player;
    private Animator playerAnim;
    private DonePlayerHealth playerHealth;
    private DoneHashIDs hash;
    private Vector3 previousSighting;

    public bool playerInRange;

    private void Awake()
    {
        this.nav = base.GetComponent<NavMeshAgent>();

        this.col = base.GetComponent<SphereCollider>();
        this.anim = base.GetComponent<Animator>();
        // Needs a GameController-tagged object with DoneLastPlayerSighting and DoneHashIDs, and
        // player set before Awake, or these lookups throw.
        GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
        this.lastPlayerSighting = gameController.GetComponent<DoneLastPlayerSighting>();
        this.playerAnim = player.GetComponent<Animator>();
        this.playerHealth = player.GetComponent<DonePlayerHealth>();
        this.hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<DoneHashIDs>();
        // Both start at resetPosition, so the first Update copies nothing unless the shared
        // position already differs.
        this.personalLastSighting = lastPlayerSighting.resetPosition;
        this.previousSighting = lastPlayerSighting.resetPosition;
    }

    private void Update()
    {
        // Copies only when the shared sighting moved since last frame, so a position heard by this
        // enemy is not overwritten by an unchanged shared value.
        if (this.lastPlayerSighting.position != this.previousSighting)
        {
            this.personalLastSighting = this.lastPlayerSighting.position;
        }
        this.previousSighting = this.lastPlayerSighting.position;

        this.checkIfEnemyCanSeePlayer(this.lengthOfSightRange);
        if (base.transform.GetComponent<DoneEnemyShooting_pistol>())
        {
            if (Vector3.Distance(transform.position, player.transform.position) < 15)
            {
                lastPlayerSighting.position = player.transform.position;
                Vector3 direction = player.transform.position - this.transform.position;
                float angle = Vector3.Angle(direction, this.transform.forward);

                if (!playerInRange)
                {
                    // Snap-turns the full yaw difference only on the first frame within 15 units,
                    // and only if the player lies outside the half cone (55 degrees by default).
                    if (angle >= (fieldOfViewAngle * 0.5f))
                        transform.Rotate(0, Vector3.SignedAngle(this.transform.forward, direction, Vector3.up), 0);
                }
                this.playerInRange = true;
            }
            else
            {
                this.playerInRange = false;
            }
        }
    }

    public void isPlayerDetectedByHIT()
    {
        playerInSight = true;
        isPlayerSpotted = true;
        lastPlayerSighting.position = player.transform.position;
    }

    private void checkIfEnemyCanSeePlayer(float radius)
    {
        if (base.GetComponent<DoneEnemyShooting_pistol>())
        {
            float distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
            if (distanceToPlayer <= 20)
            {
                this.playerInSight = true;

            }
            else
            {
                this.playerInSight = false;

            }
        }
        else
        {

            // isPlayerSpotted latches, so once the player is spotted playerInSight is no longer
            // cleared here and stays true.
            if (!isPlayerSpotted)
                this.playerInSight = false;
            Vector3 direction = player.transform.position - this.transform.position;
            float angle = Vector3.Angle(direction, this.transform.forward);

            RaycastHit sightHit;
            // The ray starts one unit up along transform.up, reaches lengthOfSightRange, and must
            // hit the player object itself; any collider in between blocks sight.
            if (angle < (this.fieldOfViewAngle * 0.5f) && (Physics.Raycast(this.transform.position + this.transform.up, direction.normalized, out sightHit, radius)) && sightHit.collider.gameObject == this.player)
            {
                this.playerInSight = true;
                this.isPlayerSpotted = true;
                this.lastPlayerSighting.position = this.player.transform.position;
            }

            int baseLayerStateHash = this.playerAnim.GetCurrentAnimatorStateInfo(0).nameHash;
            int shoutingLayerStateHash = this.playerAnim.GetCurrentAnimatorStateInfo(1).nameHash;
            // Hearing: if the player is in locomotion on layer 0 or shouting on layer 1 and the
            // nav path is within the SphereCollider radius, only this enemy's sighting updates.
            if (baseLayerStateHash == this.hash.locomotionState || shoutingLayerStateHash == this.hash.shoutState)
            {
                if (this.CalculatePathLength(this.player.transform.position) <= this.col.radius)
                {
                    this.personalLastSighting = this.player.transform.position;
                }
            }
            // playerInRange changes only while in sight and otherwise keeps its last value.
            if (this.playerInSight)
            {
                float distanceToPlayer = Vector3.Distance(this.transform.position, this.player.transform.position);
                if (distanceToPlayer <= 2.5)
                {
                    this.playerInRange = true;
                }
                else
                {
                    this.playerInRange = false;
                }
            }
        }
    }

    /// <summary>
    /// Sums segment lengths from the enemy through the path corners to the target. With the agent
    /// disabled the path stays empty and the result is the straight distance, e.g. enemy at origin
    /// and target at (3,0,4) gives 5.
    /// </summary>
    private float CalculatePathLength(Vector3 targetPosition)
    {
        NavMeshPath navMeshPath = new NavMeshPath();
        if (this.nav.enabled)
        {
            this.nav.CalculatePath(targetPosition, navMeshPath);
            
        }
        Vector3[] pathPoints = new Vector3[navMeshPath.corners.Length + 2];
        pathPoints[0] = base.transform.position;
        pathPoints[pathPoints.Length - 1] = targetPosition;
        for (int i = 0; i < navMeshPath.corners.Length; i++)
        {
            pathPoints[i + 1] = navMeshPath.corners[i];
        }
        float pathLength = 0f;
        for (int j = 0; j < pathPoints.Length - 1; j++)
        {
            pathLength += Vector3.Distance(pathPoints[j], pathPoints[j + 1]);
        }
        return pathLength;
    }
}
