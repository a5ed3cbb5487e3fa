/*
 * Builds the rank screen: each child of this object is one rank, shown unlocked up to the saved
 * achievement count and locked after it. Each rank's label text comes from a fixed description
 * list. The back button plays a click through the main camera's AudioSource and loads the main
 * menu scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RankManager : MonoBehaviour
{
    public AudioClip clickSound;

    public Sprite selectedSprite;
    public Color lockedColor;
    public Color unlockedColor;

    public DialogButton BackButton;

    /// <summary>
    /// Indexed by child position, so there must be at least as many entries as children; ten are
    /// listed.
    /// </summary>
    private String[] rankDescriptions = {

	"Ninja performs all the administrative duties", "Ninja begins practicing the art", "Ninja who meets the requirement of full fledge ninja", "Ninja qualified to watch over and guide other ninjas.\nPosesses leadership skills and tactical prowess",
	"Elite ninja who are given missions.Demonstrates proficiency\nand exceptional skill. They are given missions with high\n responsibilities.", "Leaders of the five most powerful Hidden Villages \nand the most powerful ninja in their respective villages.",
	"Elite warriors who have abondoned their hidden\nvillages. Posess expert level skills.", "Ninja with advanced training and skill\nand are high-ranking warriors in the war.", "The commander of all ninjas.They train high \nlevel ninjas and develop new advance techniques.", "Head of all commanders of each ninja clan.\nGives order and execute new goals of the clans."
    };

    /// <summary>
    /// Start overwrites this from preferences, so the initial value only holds before Start runs.
    /// </summary>
    public int totalRankAchieved = 1;

    void Start()
    {
        // A missing key gives 0, which leaves every rank locked.
        totalRankAchieved = PlayerPrefs.GetInt("unlocked_achievements", 0);

        BackButton.TouchDown_Click_Event += BackButtonClickListener;

        int childs = transform.childCount;

        for (int i = 0; i < childs; i++)
        {
            // With 3 achievements, children 0 to 2 get selectedSprite and the unlocked color; the
            // rest keep their sprite and get the locked color.
            if (i < totalRankAchieved)
            {
                transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = selectedSprite;
                // Rebuilding the Color from r, g and b sets alpha to 1 whatever the inspector
                // alpha is; reading material gives this renderer its own material instance.
                transform.GetChild(i).GetChild(0).GetComponent<Renderer>().material.color = new Color(unlockedColor.r, unlockedColor.g, unlockedColor.b);
                transform.GetChild(i).GetChild(1).GetComponent<Renderer>().material.color = new Color(unlockedColor.r, unlockedColor.g, unlockedColor.b);
            }
            else
            {
                transform.GetChild(i).GetChild(0).GetComponent<Renderer>().material.color = new Color(lockedColor.r, lockedColor.g, lockedColor.b);
                transform.GetChild(i).GetChild(1).GetComponent<Renderer>().material.color = new Color(lockedColor.r, lockedColor.g, lockedColor.b);
            }
            // Child 1 must carry both a Renderer and a TextMesh, since it is colored above and
            // given the description here.
            transform.GetChild(i).GetChild(1).GetComponent<TextMesh>().text = rankDescriptions[i];
        }
    }

    public void BackButtonClickListener(GameObject sender)
    {
	Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        SceneManager.LoadScene("Mainmenu2");
    }
}
