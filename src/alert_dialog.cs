/*
 * Prompt that suggests the next weapon. Its icon and text images come from the sprite arrays at
 * nextWeaponIndex and are refreshed at Start and whenever weaponToAlertAbout is set; the weapon
 * value itself does not pick the sprites. The get-it button records the weapon state to select and
 * loads the weapon selection scene, while not-now hides the prompt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class alert_dialog : MonoBehaviour
{
    public NinjaGamePlayManager gameManager;
    public GameObject imgDlgIcn;
    public GameObject imgDlgTxt;
    public Sprite[] txtSprites;
    public Sprite[] iconSprites;
    private NewControl.WeaponState mWeaponToAlertAbout;
    public int nextWeaponIndex;

    public NewControl.WeaponState weaponToAlertAbout
    {
        get
        {
            return this.mWeaponToAlertAbout;
        }
        set
        {
            this.mWeaponToAlertAbout = value;
            this.switchDialogForWeapon();
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// A null name, or any name other than the two button names, does nothing.
    /// </summary>
    public void onButtonClicked(string btnName)
    {
        if (btnName != null)
        {
            if (!(btnName == "btnNotNow"))
            {
                if (btnName != "btnGetIt")
                {
                    return;
                }
                LevelSelectionScript.requiredWeaponState = WeaponUpgradeScript.weaponStates[this.nextWeaponIndex];
                SceneManager.LoadSceneAsync("weaponSelect");
            }
            else
            {
                base.transform.gameObject.SetActive(false);
            }
        }
    }

    private void Start()
    {
        this.switchDialogForWeapon();
    }

    private void switchDialogForWeapon()
    {
        // Both sprite arrays need more than nextWeaponIndex entries.
        this.imgDlgIcn.GetComponent<Image>().sprite = this.iconSprites[this.nextWeaponIndex];
        this.imgDlgTxt.GetComponent<Image>().sprite = this.txtSprites[this.nextWeaponIndex];
    }
}
