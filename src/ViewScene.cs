/*
 * Cutscene: after 5 seconds the tiger plays an attack and then a hiss animation, after 6 seconds a
 * panther sound plays on the main camera's AudioSource, and once the tiger's Animation stops
 * playing the scene switches to "GamePlayNew2".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ViewScene : MonoBehaviour {

	public GameObject Tiger;
    public AudioClip pantherSound;
	// Use this for initialization
	void Start () {	
        StartCoroutine(Delay1());
        StartCoroutine(Delay());
	}
	
	// Update is called once per frame
	void Update () 
	{
	 
        // Checked every frame, so the tiger must already be animating at start; otherwise the
        // scene loads before the coroutines fire.
        if (!Tiger.GetComponent<Animation>().isPlaying)
        {
            SceneManager.LoadScene("GamePlayNew2");
        }
	}

    IEnumerator Delay1()
    {
        yield return new WaitForSeconds(5.0f);
        Tiger.GetComponent<Animation>().PlayQueued("Jump_Attack2",QueueMode.PlayNow);
        Tiger.GetComponent<Animation>().PlayQueued("Hiss2");
    }

	IEnumerator Delay ()
	{
		yield return new WaitForSeconds (6.0f);
		Camera.main.GetComponent<AudioSource>().PlayOneShot(pantherSound);
	}
}
