/*
 * Drives the mission selection screen, where region panels are children of RegionsParentObject
 * laid out along x and each holds level buttons. Start collects the panels, measures the spacing
 * between the first two, and shifts every panel so the saved region sits at leftX. It also marks
 * level buttons locked or unlocked from saved preferences and shows the objectives for the saved
 * level. Update turns mouse drags into horizontal scrolling, clamps at both ends, and casts a ray
 * from the screen centre to pick the region in view, switching between the unlocked and locked
 * side panels. Picking a level rewrites the objective texts and saves "Level"; the start, back and
 * store buttons load other scenes.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class RegionSelectionScript : MonoBehaviour
{
    public TextMesh totalXpPointsText;
    public DialogButton StartMissionButton;
    public DialogButton BackButton;
    public DialogButton StoreButton;

    public Transform RightPanelLayer;
    public Transform RightPanelLayerLocked;

    public GameObject RegionsParentObject;

    public TextMesh missionText;

    public Sprite[] pinPointSprites;

    private Transform[] regionBgSpritesArray;

    public Sprite[] recommendedWeaponSpriteArray;
    public Sprite[] recommendedWeaponSpriteOkArray;

    public Sprite[] recommendedNinjaSpriteArray;
    public Sprite[] recommendedNinjaSpriteOkArray;

    public SpriteRenderer recommendedWeaponSprite;
    public SpriteRenderer recommendedNinjaSprite;

    public Transform mainObjectiveImageList;
    public TextMesh mainObjectiveMessageText;
    public TextMesh subObjectiveMessageText;


    /// <summary>
    /// Indexed by selectedLevel, so these five entries cover levels 1 to 5; the sub-objective array
    /// below is indexed the same way.
    /// </summary>
    private String[] mainObjectiveMessageTextArray = {"Kill\nJuan Capone", "Kill\nSteerSpike", "Kill\nCount Cladius",
     							                     "Kill\nHicter Brothers", "Kill\nCarlos Falcone"                                                                                                          };

    private String[] subObjectiveMessageTextArray = {"Juan Capone the mad \nmilitary guy is leading \nthe guards at entrance,\n eliminate him at all costs.",
 				                               "Steerspike the young \ngladiator, is reinforcing\n support, weaken his\n guards and eliminate him.",
							                  "Count Cladius is a \nlocal partnering warlord, \nfinish him and his men\n to weaken Carlos' stand.",
							                  "Bring death to hicter \nbrothers, they are like \nbloodline to Carlos\n Falcone, eliminate them.",
							                  "Kill Carlos Falcone \nto reveal his evil plans."                                 };


    private AudioSource buttonClickAudioSource;

    /// <summary>
    /// Holds the last mouse x while dragging, but inside Update it briefly holds the per-frame x
    /// delta instead.
    /// </summary>
    private float prevTouchX;
    /// <summary>
    /// Local x spacing between neighbouring region panels, taken from the first two panels in
    /// Start.
    /// </summary>
    private float offsetLeft;
    /// <summary>
    /// Local x where the focused panel rests; drag clamping and snapping both measure from it.
    /// </summary>
    private float leftX;

    /// <summary>
    /// Region centred at start; Update overwrites it whenever the centre ray picks a new region.
    /// </summary>
    private int defaultSelectedRegionIndex;
    private int unlockedLevels;
    private int unlockedRegions;

    private int selectedLevel;

    /// <summary>
    /// Panel last hit by the centre ray; null until a drag has hit one.
    /// </summary>
    private Transform selected;

    public static string GA_SceneName = "Region Selection";

    public bool enableScrolling = true;
    void OnEnable()
    {
        // Runs on every enable, so the XP total is refreshed whenever the screen is shown again.
        totalXpPointsText.text = PlayerPrefs.GetInt("total_xp", 0) + "";

    }
    void Start()
    {
        if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
        {
            ConsoliAds.Instance.HideBanner();
        }

        buttonClickAudioSource = GameObject.Find("ButtonClickAudioSource").GetComponent<AudioSource>();

        unlockedRegions = PlayerPrefs.GetInt("unlocked_region", 1);
        defaultSelectedRegionIndex = PlayerPrefs.GetInt("saved_region_index", 0);
        // Unlocked levels are stored per region, e.g. region index 0 reads
        // "mission1unlocked_levels"; this one count is then applied to the buttons of every region
        // below.
        unlockedLevels = PlayerPrefs.GetInt("mission" + (defaultSelectedRegionIndex + 1) + "unlocked_levels", 1);
        Debug.Log("Unlocked Missions = " + unlockedLevels + "   defaultSelectedRegionIndex+1 = " + (defaultSelectedRegionIndex + 1));

        // "Level" is saved 1-based, while selectedLevel is the 0-based index into the objective
        // arrays and image list; a missing key gives 0.
        selectedLevel = PlayerPrefs.GetInt("Level", 1) - 1;

        RightPanelLayer.gameObject.SetActive(true);
        RightPanelLayerLocked.gameObject.SetActive(false);

        regionBgSpritesArray = new Transform[RegionsParentObject.transform.childCount];

        for (int i = 0; i < RegionsParentObject.transform.childCount; i++)
        {
            regionBgSpritesArray[i] = RegionsParentObject.transform.GetChild(i);
            for (int j = 0; j < regionBgSpritesArray[i].childCount; j++)
            {
                // Tagging carries the 1-based level number back to LevelButtonClickListener.
                regionBgSpritesArray[i].GetChild(j).GetComponent<DialogButton>().Tagging = (j + 1);
                // With 2 unlocked levels, buttons 0 and 1 get a click handler and the unlocked
                // pin; later buttons get the locked pin and no handler.
                if (j < unlockedLevels)
                {
                    regionBgSpritesArray[i].GetChild(j).GetComponent<DialogButton>().TouchDown_Click_Event += LevelButtonClickListener;
                    regionBgSpritesArray[i].GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().sprite = pinPointSprites[0];
                }
                else
                {
                    regionBgSpritesArray[i].GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().sprite = pinPointSprites[2];
                }
            }
        }

        // Needs at least two region panels, and assumes they start evenly spaced along x.
        offsetLeft = regionBgSpritesArray[1].transform.localPosition.x - regionBgSpritesArray[0].transform.localPosition.x;
        leftX = regionBgSpritesArray[0].transform.localPosition.x;

        // The number after the slash is the count of region panels.
        missionText.text = "Mission " + (selectedLevel + 1) + " / " + RegionsParentObject.transform.childCount;


        mainObjectiveMessageText.text = mainObjectiveMessageTextArray[selectedLevel];
        subObjectiveMessageText.text = subObjectiveMessageTextArray[selectedLevel];
        mainObjectiveImageList.transform.GetChild(selectedLevel).gameObject.SetActive(true);

        for (int i = 0; i < regionBgSpritesArray.Length; i++)
        {
            Vector3 spritePos = regionBgSpritesArray[i].transform.localPosition;
            // With offsetLeft 10, leftX 0 and saved region 2, panels land at -20, -10, 0, 10 and
            // so on, putting the saved region at leftX.
            regionBgSpritesArray[i].localPosition = new Vector3(leftX + offsetLeft * (i - defaultSelectedRegionIndex), spritePos.y, spritePos.z);
            // Update reads this index from a raycast hit to know which panel is centred.
            regionBgSpritesArray[i].GetComponent<Region>().index = i;
        }

        StartMissionButton.TouchDown_Click_Event += StartButtonClickListener;
        BackButton.TouchDown_Click_Event += BackButtonClickListener;
        StoreButton.TouchDown_Click_Event += StoreButtonClickListener;

        updateObjectives(selectedLevel);
    }

    /// <summary>
    /// Hides the old objective image before selectedLevel changes, because updateObjectives only
    /// switches the new one on.
    /// </summary>
    public void LevelButtonClickListener(GameObject sender)
    {
        int levelNumber = sender.GetComponent<DialogButton>().Tagging;

        buttonClickAudioSource.Play();

        mainObjectiveImageList.transform.GetChild(selectedLevel).gameObject.SetActive(false);
        selectedLevel = levelNumber - 1;

        updateObjectives(selectedLevel);
    }

    /// <summary>
    /// Shows the texts and image for a level and saves it as the 1-based "Level"; the texts read
    /// the selectedLevel field while the label and image use _index, and both callers pass
    /// selectedLevel.
    /// </summary>
    private void updateObjectives(int _index)
    {

        //Region Number
        missionText.text = "Mission " + (_index + 1) + " / " + RegionsParentObject.transform.childCount;

        //Objectives
        mainObjectiveMessageText.text = mainObjectiveMessageTextArray[selectedLevel];
        subObjectiveMessageText.text = subObjectiveMessageTextArray[selectedLevel];

        mainObjectiveImageList.transform.GetChild(_index).gameObject.SetActive(false);
        // Turning the image off and on in one call makes it run OnDisable and OnEnable again even
        // when it was already active.
        mainObjectiveImageList.transform.GetChild(_index).gameObject.SetActive(true);


        //Region Selected
        PlayerPrefs.SetInt("Level", (_index + 1));
        // Writes the preferences to disk now, so the choice survives a scene change or quit.
        PlayerPrefs.Save();
    }

    public void BackButtonClickListener(GameObject sender)
    {
        buttonClickAudioSource.Play();
        SceneManager.LoadScene("weaponSelect");
    }

    public void StoreButtonClickListener(GameObject sender)
    {
        buttonClickAudioSource.Play();
        // Sets StoreScene.CallbackLevelName to this scene's name before the store scene loads.
        StoreScene.CallbackLevelName = "RegionSelection";
        SceneManager.LoadScene("StoreScene");

    }



    public void StartButtonClickListener(GameObject sender)
    {
        buttonClickAudioSource.Play();
        // Flushes the saved "Level" before the gameplay scene loads.
        PlayerPrefs.Save();
        SceneManager.LoadScene("GamePlayNew2");
    }

    /// <summary>
    /// Slides every panel left by the chosen panel's distance from leftX, so the chosen one ends at
    /// leftX; MoveBy is relative, at speed 100.
    /// </summary>
    public void MoveToRegion(int index)
    {
        for (int i = 0; i < regionBgSpritesArray.Length; i++)
        {
            float objectOffset = regionBgSpritesArray[index].transform.localPosition.x - leftX;

            iTween.MoveBy(regionBgSpritesArray[i].gameObject, iTween.Hash("x", -objectOffset, "islocal", true, "easetype", iTween.EaseType.linear, "speed", 100, "oncomplete", "ScrollFinishListener", "oncompletetarget", gameObject, "oncompleteparams", regionBgSpritesArray[i].gameObject));
        }

    }
    /// <summary>
    /// iTween calls this on this object when each panel's tween ends, passing that panel as the
    /// parameter.
    /// </summary>
    public void ScrollFinishListener(System.Object param)
    {
        GameObject objItween = (GameObject)param;
    }


    /// <summary>
    /// A press stores mouse x. While the button is held, each frame moves the panels by the x delta
    /// divided by 50, clamps them, and checks the centre ray. On release the panels snap so the
    /// selected region sits at leftX.
    /// </summary>
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            prevTouchX = Input.mousePosition.x;
        }
        else if (Input.GetMouseButton(0))
        {
            // Mouse at 300 after 200 gives a delta of 100, which moves each panel 2 local units.
            prevTouchX = (Input.mousePosition.x - prevTouchX);

            for (int i = 0; i < regionBgSpritesArray.Length; i++)
            {
                Vector3 spritePos = regionBgSpritesArray[i].transform.localPosition;
                // Goes false once the centre ray picks a new region, so the rest of that drag
                // stops moving panels until the button is released.
                if (enableScrolling)
                    regionBgSpritesArray[i].transform.localPosition = new Vector3(spritePos.x + prevTouchX / 50.0f, spritePos.y, spritePos.z);

                // Left clamp: once the first panel passes right of leftX, all panels are laid out
                // again from leftX and the delta is cleared.
                if (regionBgSpritesArray[0].transform.localPosition.x > leftX)
                {
                    for (int indx = 0; indx < regionBgSpritesArray.Length; indx++)
                    {
                        regionBgSpritesArray[indx].transform.localPosition = new Vector3(leftX + offsetLeft * indx, regionBgSpritesArray[indx].transform.localPosition.y, regionBgSpritesArray[indx].transform.localPosition.z);
                    }
                    prevTouchX = 0;
                }
                else if (regionBgSpritesArray[regionBgSpritesArray.Length - 1].transform.localPosition.x < leftX)
                {
                    // Right clamp: lays panels out backwards so the last sits at leftX; with 5
                    // panels, panel 0 goes to leftX minus 4 times offsetLeft.
                    for (int j = regionBgSpritesArray.Length - 1; j >= 0; j--)
                    {

                        regionBgSpritesArray[j].transform.localPosition = new Vector3(leftX + offsetLeft * -((regionBgSpritesArray.Length - 1) - j), regionBgSpritesArray[j].transform.localPosition.y, regionBgSpritesArray[j].transform.localPosition.z);

                    }

                }



                RaycastHit hit;

                // The ray through the viewport centre finds the panel in view; the hit object is
                // expected to carry a Region component.
                if (Physics.Raycast(Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0)), out hit))
                {
                    if (selected != hit.transform)
                    {
                        selected = hit.transform;
                        Debug.Log("Scroll " + selected.GetComponent<Region>().index + " <  " + unlockedRegions);
                    // Regions below unlockedRegions show the playable panel and the rest the
                    // locked one; unlockedRegions 1 leaves only region 0 playable.
                    if (selected.GetComponent<Region>().index < unlockedRegions)
                        {
                            RightPanelLayer.gameObject.SetActive(true);
                            RightPanelLayerLocked.gameObject.SetActive(false);
                        }
                        else
                        {
                            RightPanelLayer.gameObject.SetActive(false);
                            RightPanelLayerLocked.gameObject.SetActive(true);
                        }
                        enableScrolling = false;
                        // The assignment also stores the picked region as
                        // defaultSelectedRegionIndex before the tween starts.
                        MoveToRegion(defaultSelectedRegionIndex = selected.GetComponent<Region>().index);
                    }
                }
            }


            // Puts the absolute mouse x back, so the next frame's delta is measured from here.
            prevTouchX = Input.mousePosition.x;

        }
        else if (Input.GetMouseButtonUp(0))
        {
            enableScrolling = true;
            // If no region has been hit yet, there is nothing to snap to.
            if (!selected)
            {
                return;
            }

            for (int i = 0; i < regionBgSpritesArray.Length; i++)
            {
                Vector3 spritePos = regionBgSpritesArray[i].transform.localPosition;

                // Absolute target: with selected index 1, panel i goes to leftX +
                // offsetLeft*(i-1), so panel 1 lands on leftX; speed 25 is slower than
                // MoveToRegion's 100.
                iTween.MoveTo(regionBgSpritesArray[i].gameObject, iTween.Hash("x", leftX + offsetLeft * (i - selected.GetComponent<Region>().index), "islocal", true, "easetype", iTween.EaseType.linear, "speed", 25, "oncomplete", "ScrollFinishListener", "oncompletetarget", gameObject, "oncompleteparams", regionBgSpritesArray[i].gameObject));
            }

        }
    }

}
