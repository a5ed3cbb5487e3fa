/*
 * Activates the first guard once the player's hit-taker stands in this trigger during step 2, the
 * joystick hint. It then sets step -3, which hides all hints, disables this trigger and multiplies
 * player health by five.
 */
using UnityEngine;

public class TutorialWalkToPoint : MonoBehaviour {

    public GameObject enemyGuard1;
    public TutorialStatesHandler tutorialHandler;
    public DonePlayerHealth playerHealth;

	// Use this for initialization
	void Start () {
        enemyGuard1.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerStay(Collider other)
    {
        if (other.tag.Equals("PlayerHitTaker") && tutorialHandler.TuTorialIndex == 2)
        {
            tutorialHandler.TuTorialIndex = -3;
            enemyGuard1.SetActive(true);
            gameObject.SetActive(false);
            playerHealth.health *= 5;
        }
    }
}
