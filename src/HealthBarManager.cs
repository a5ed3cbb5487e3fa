/*
 * Scales child 0 along x to the parent's current health as a fraction of its starting health, and
 * turns the bar toward the main camera every frame. Health comes from DoneEnemyAI or
 * DonePlayerHealth depending on objectType.
 */
using UnityEngine;

public class HealthBarManager : MonoBehaviour {

    /*
     * Following Script Manages the behavior of the Health Bar
     * showing above the enemy AI as well as on player projectiles.
     * */

    public GameObject LookAtTarget;

    public hitTaker.hitTakerObjectType objectType;

	/// <summary>
	/// Start sets this to the parent's health, which becomes the 100% mark.
	/// </summary>
	float initialTotalHealth = 100.0f;
	// Use this for initialization
	void Start ()
	{
		//Initial Total health
		if (objectType == hitTaker.hitTakerObjectType.ENEMY)
		{
			initialTotalHealth = transform.parent.GetComponent<DoneEnemyAI>().health;
		}
		else
		{
			initialTotalHealth = transform.parent.GetComponent<DonePlayerHealth>().health;
		}
	}

	/// <summary>
	/// Affects only player bars. It restores the parent's health to the recorded starting value.
	/// </summary>
	public void resetHealth()
	{
		if (objectType == hitTaker.hitTakerObjectType.PLAYER)
		{
			transform.parent.GetComponent<DonePlayerHealth>().health = initialTotalHealth;;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		ManageHealthBar ();
	}

	/// <summary>
	/// Replaces the 100% mark, so later fractions are measured against the new value.
	/// </summary>
	public void resetProgress(int health)
	{
		this.initialTotalHealth = health;
	}

	public void ManageHealthBar()
	{
		transform.LookAt (Camera.main.transform);
		updateHealthStatus ();
	}

	public void updateHealthStatus()
	{
		float health = 0.0f;
		if (objectType == hitTaker.hitTakerObjectType.ENEMY)
		{
			health = transform.parent.GetComponent<DoneEnemyAI>().health;
		}
		else
		{
			health = transform.parent.GetComponent<DonePlayerHealth>().health;
		}
		// Needs at least two children: child 0 is the fill and child 1 the fixed-size back.
		if (transform.childCount > 1)
		{
				transform.GetChild (1).transform.localScale = new Vector3 (1, 2.3f, 1);
				// For example, health 30 of a starting 120 gives 25%, so the fill is 0.25. Values
				// outside 0–1 are clamped.
				float perc = health * 100 / initialTotalHealth;
				float scaledValue = perc / 100.0f;
				if (scaledValue < 0)
				{
						scaledValue = 0;
				}
				else if (scaledValue > 1)
				{
						scaledValue = 1;
				}
				transform.GetChild (0).transform.localScale = new Vector3 (scaledValue, 2.3f, 1);
		}
		else
		{
			Debug.LogError ("Health Bar dont have enough child objects");
		}

	}
}
