/*
 * Receives trigger hits on a child collider and forwards damage to the parent, either DoneEnemyAI
 * or DonePlayerHealth depending on objectType. For enemies, projectiles whose name contains
 * "arrow" or "star" are destroyed, so each one hits once. For the player, a tutorial index of -3
 * moves to 3 when any enemy weapon hits.
 */
using UnityEngine;

public class hitTaker : MonoBehaviour
{
    public hitTakerObjectType objectType;
    public TutorialStatesHandler tutorialHandler;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        // Enemy takers respond only to colliders carrying NinjaWeaponHitPower. Player takers
        // respond only to EnemyWeaponHitPower.
        if (this.objectType == hitTakerObjectType.ENEMY)
        {
            if (other.gameObject.GetComponent<NinjaWeaponHitPower>())
            {
                //Hit Enemy
                if (this.transform.parent.GetComponent<DoneEnemyAI>())
                    this.transform.parent.GetComponent<DoneEnemyAI>().getHit(other.gameObject.GetComponent<NinjaWeaponHitPower>().hitPower);

                // The name match is case-insensitive. Other ninja weapons stay and can hit again.
                if (other.name.ToLower().Contains("arrow") || other.name.ToLower().Contains("star"))
                {
                    //Destroy. No Multi Hit Permitted
                    Destroy(other.gameObject);
                }
            }
        }
        else
        {
            if (other.gameObject.GetComponent<EnemyWeaponHitPower>())
            {
                // A player taker needs tutorialHandler assigned, because it is read on every enemy
                // weapon hit.
                if (tutorialHandler.TuTorialIndex == -3)
                {
                    tutorialHandler.TuTorialIndex = 3;
                }
                //is Player
                if (this.transform.parent.GetComponent<DonePlayerHealth>())
                {
                    transform.parent.GetComponent<DonePlayerHealth>().getHit(other.gameObject.GetComponent<EnemyWeaponHitPower>().hitPower, other);
                }
            }
        }
    }
    public enum hitTakerObjectType
    {
        ENEMY = 0,
        PLAYER = 1
    }
}
