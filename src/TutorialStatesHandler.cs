/*
 * Shows one tutorial hint at a time from a saved step index. Start reads the step from PlayerPrefs
 * and shows its hint. The component and round target stay active only while the step is below 5 on
 * level 1, where the level timer is also set to virtual infinity. Other scripts advance steps
 * through TuTorialIndex, and saveProgressAndHide stores step 5 so later loads skip the tutorial.
 */
using UnityEngine;

public class TutorialStatesHandler : MonoBehaviour {

    int tuTorialIndex = 0;
    public GameObject joyStickHint;  
    public GameObject camHint;  
    public GameObject weaponHint;
    public GameObject blockHint;
    public GameObject attackHint;
    public GameObject roundTargetPlace;
    public LevelTime timer;
	// Use this for initialization
	void Start () {
        // Default 0 means a first run starts at the camera hint.
        tuTorialIndex = PlayerPrefs.GetInt("TUTORIALINDEX", 0);
        setPhaseActive(tuTorialIndex);
        if (TuTorialIndex < 5 && PlayerPrefs.GetInt("Level", 1) == 1)
        {
            timer.setVirtualInfinity();
            roundTargetPlace.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            roundTargetPlace.SetActive(false);
        }
	}

    /// <summary>
    /// Hides all five hints before showing one, so at most one is visible; indices outside 0 to 4,
    /// such as -3 or 5, leave every hint hidden.
    /// </summary>
    private void setPhaseActive(int index)
    {
        joyStickHint.SetActive(false);
        camHint.SetActive(false);
        weaponHint.SetActive(false);
        blockHint.SetActive(false);
        attackHint.SetActive(false);
        switch (index)
        {
            case 0:
                {
                    camHint.SetActive(true);
                }
                break;
            case 1:
                {
                    weaponHint.SetActive(true);
                }
                break;
            case 2:
                {
                    joyStickHint.SetActive(true);
                }
                break;
            case 3:
                {
                    blockHint.SetActive(true);
                }
                break;
            case 4:
                {
                    attackHint.SetActive(true);
                }
                break;
        }
    }
	
	// Update is called once per frame
	void Update () {

	}

    public void saveProgressAndHide()
    {
        // Step 5 fails the "< 5" check in Start, so the tutorial stays hidden on later loads.
        PlayerPrefs.SetInt("TUTORIALINDEX", 5);
        PlayerPrefs.Save();
        gameObject.SetActive(false);
    }

    public int TuTorialIndex
    {
        get
        {
            return tuTorialIndex;
        }

        set
        {
            tuTorialIndex = value;
            // Assigning through the property is what refreshes the hints; writing the field
            // directly would not.
            setPhaseActive(tuTorialIndex);
        }
    }
}
