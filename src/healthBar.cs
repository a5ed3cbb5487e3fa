/*
 * Runs a countdown that starts at 100 and drops by the frame time, drawn as this object's x scale.
 * Once the scale goes negative it saves a game-over flag and loads the Game Over scene. While the
 * scale is between 0.7 and 0.8, it shows a prompt naming the next enemy tagged "Enemy", once per
 * clearing of Health_Increasing_Animals_bool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HealthBar : MonoBehaviour
{
	public float timeBarValue;
	public float totalTime;
    /// <summary>
    /// Static, so every HealthBar shares it. Each Start sets it back to 100.
    /// </summary>
    public static float mytime = 100;
	private GameObject lifeAndTimeBar;

	private bool consumeLifeFlag;
	private float timebarOffsetx;
    public GameObject Blinking_Button;
    public TextMesh Blink;
    GameObject[] Health_Increasing_Animals;
    public static bool Health_Increasing_Animals_bool;
    public static string Health_Increasing_Animals_name;
	void Start () 
    {
        Health_Increasing_Animals_name = string.Empty;
        mytime=100;
        totalTime = mytime;
		timeBarValue = this.gameObject.transform.localScale.x;
        Health_Increasing_Animals_bool=false;
		lifeAndTimeBar=GameObject.Find("life and time");   
        Health_Increasing_Animals=GameObject.FindGameObjectsWithTag("Enemy");
        
        i = 0;
	}
		
    public int i;
	void Update ()
    {
		gameCalculation();
        Debug.Log("iii" + i);
	}

	public void gameCalculation()
	{
		// Game over triggers on the frame after the scale goes below zero, because the check reads
		// last frame's scale.
		if(this.gameObject.transform.localScale.x>=0)
        {
            mytime -= Time.deltaTime;
			// deltaTime is subtracted again here. For example, mytime 70, total 100 and dt 0.02
			// give 0.6998.
			timeBarValue = (mytime - Time.deltaTime) / totalTime;
			this.gameObject.transform.localScale= new Vector3(timeBarValue,1,1);


            if (this.gameObject.transform.localScale.x > 0.7f)
            {
                // With a 100-second start, this window covers roughly 20–30 seconds elapsed. i
                // walks the enemies in FindGameObjectsWithTag order.
                if ((this.gameObject.transform.localScale.x < 0.8f) && (!Health_Increasing_Animals_bool) && i < Health_Increasing_Animals.Length)
                {
                    Health_Increasing_Animals_name = Health_Increasing_Animals[i].name;
                    Blinking_Button.SetActive(true);
                    Blink.text = "       Kill " + Health_Increasing_Animals[i].name + "\nTo increase Health";
                    Blink.GetComponentInChildren<SpriteRenderer>().enabled = true;
                    i++;
                    Health_Increasing_Animals_bool = true;
                    Debug.Log("inside life");
                }
            }
            Debug.Log("IF Mai");
		}
        
		else
        {
            Debug.Log("Else Mai");
            // The PlayerPrefs flag is saved before the scene change.
            PlayerPrefs.SetString("GameOver", "over");
            PlayerPrefs.Save();
            GameConstants.isGameOver = true;
            SceneManager.LoadScene("Game Over");
            PlayerPrefs.Save();



        }
        // After four prompts, the index wraps to 0 and the shared name is cleared.
        if (i == 4)
        {
            i = 0;
            Health_Increasing_Animals_name = string.Empty;
        }
	}
}
