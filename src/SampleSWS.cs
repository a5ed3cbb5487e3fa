/*
 * Stops the object's bezierMove shortly after start, then toggles its speed between 0 and 1 each
 * time the left mouse button is released, logging the result.
 */
using UnityEngine;
using System.Collections;
using SWS;

public class SampleSWS : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Debug.Log("StartSample");
        StartCoroutine(startMe());
    }

    IEnumerator startMe()
    {
        yield return new WaitForSeconds(0.1f);
        transform.GetComponent<bezierMove>().ChangeSpeed(0);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // Only speeds of exactly 0 or 1 are toggled; any other speed is left as it is and just
            // logged.
            if (transform.GetComponent<bezierMove>().speed == 0)
            {
                transform.GetComponent<bezierMove>().ChangeSpeed(1);
            }
            else if (transform.GetComponent<bezierMove>().speed == 1)
            {
                transform.GetComponent<bezierMove>().ChangeSpeed(0);
            }
            Debug.Log("After " + transform.GetComponent<bezierMove>().speed);
        }
    }

}
