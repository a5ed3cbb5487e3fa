/*
 * Ammo panel shown beside the player's weapon choice. It finds the player through the parent
 * WeaponSelection. Every frame it shows the arrow or shuriken count and button for the current
 * weapon, pulsing the button when that count is below one, and it hides the panel for any other
 * weapon. A click spends XP on ten more ammo when enough XP remains, or otherwise opens the buy
 * dialog in the matching mode.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.UI;

public class ammo_pannel : MonoBehaviour
{
    public Button btn_amo_arrow;
    public Button btn_amo_shuriken;
    public GameObject BuyArrowsDialog;
    public NinjaGamePlayManager gameManager;
    public Text amo_name;
    public Text amo_val_text;
    public GameObject NotEnoughXPDialog;
    private NewControl Playercontroller;
    private GameObject player;

    private void OnEnable()
    {
        // OnEnable runs before Start on first activation, so the player and controller are looked
        // up here if still missing; Start then repeats the lookup.
        if (!player)
        {
            this.player = base.transform.parent.GetComponent<WeaponSelection>().player;
        }
        if (!this.Playercontroller)
        {
            this.Playercontroller = this.player.GetComponent<NewControl>();
        }
        this.updateUI();
    }

    private void Update()
    {
        this.updateUI();
    }

    public void onButtonClicked(Button btn)
    {
        int totalXp = PlayerPrefs.GetInt("total_xp");
        // Buttons are matched by name, and the two checks run independently of each other.
        if (btn.name == this.btn_amo_arrow.name)
        {
            // Ten arrows cost 200 XP; ten shurikens below cost 100 XP.
            int arrowsPrice = 200;
            int arrowsCount = 10;
            Debug.Log("ArrowButtonClicked");
            // The XP left after paying must be above zero: with exactly 200 XP, 200 - 200 = 0
            // fails and the buy dialog opens instead.
            if ((totalXp - arrowsPrice) > 0)
            {
                PlayerPrefs.SetInt("total_xp", totalXp - arrowsPrice);
                GameConstants.AddToPendingArrows(arrowsCount);
                this.amo_val_text.text = string.Empty + GameConstants.GetPendingArrows();
            }
            else
            {
                BuyArrowsDialog dialog = this.BuyArrowsDialog.GetComponent<BuyArrowsDialog>();
                // The mode is set before SetActive because the dialog applies it in its OnEnable.
                dialog.mMode = global::BuyArrowsDialog.BuyDialogMode.Mode_Arrows;
                this.BuyArrowsDialog.SetActive(true);
            }
        }
        if (btn.name == this.btn_amo_shuriken.name)
        {
            int shurikensPrice = 100;
            int shurikensCount = 10;
            Debug.Log("ShurrikenButtonClicked");
            if ((totalXp - shurikensPrice) > 0)
            {
                PlayerPrefs.SetInt("total_xp", totalXp - shurikensPrice);
                GameConstants.AddToPendingShurrikens(shurikensCount);
                this.amo_val_text.text = string.Empty + GameConstants.GetPendingShurrikens();
            }
            else
            {
                BuyArrowsDialog dialog = this.BuyArrowsDialog.GetComponent<BuyArrowsDialog>();
                dialog.mMode = global::BuyArrowsDialog.BuyDialogMode.Mode_Shurikens;
                this.BuyArrowsDialog.SetActive(true);
            }
        }
    }

    private void Start()
    {
        this.player = base.transform.parent.GetComponent<WeaponSelection>().player;
        this.Playercontroller = this.player.GetComponent<NewControl>();
    }

    private void updateUI()
    {
        // Called every frame from Update, so the text and buttons follow weapon changes and
        // purchases without a separate refresh.
        if (this.Playercontroller.weaponState == NewControl.WeaponState.Bow)
        {
            this.amo_val_text.text = string.Empty + GameConstants.GetPendingArrows();
            this.amo_name.text = "Arrows";
            this.btn_amo_arrow.gameObject.SetActive(true);
            this.btn_amo_shuriken.gameObject.SetActive(false);
            if (GameConstants.GetPendingArrows() < 1)
            {
                // ScaleTo with pingPong loops the button between its current scale and 1.15,
                // taking 0.3 seconds each way, while the count is empty.
                iTween.ScaleTo(this.btn_amo_arrow.gameObject,
                    iTween.Hash("x", 1.15f, "y", 1.15f, "time", 0.3f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
            }
            else
            {
                iTween.Stop(this.btn_amo_arrow.gameObject);
                // Stopping the tween can leave the button mid-pulse, so its scale is set back to
                // one.
                this.btn_amo_arrow.transform.localScale = Vector3.one;
            }
        }
        else if (this.Playercontroller.weaponState == NewControl.WeaponState.star)
        {
            this.amo_val_text.text = string.Empty + GameConstants.GetPendingShurrikens();
            this.amo_name.text = "Shurikens";
            this.btn_amo_arrow.gameObject.SetActive(false);
            this.btn_amo_shuriken.gameObject.SetActive(true);
            if (GameConstants.GetPendingShurrikens() < 1)
            {
                iTween.ScaleTo(this.btn_amo_shuriken.gameObject,
                    iTween.Hash("x", 1.15f, "y", 1.15f, "time", 0.3f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
            }
            else
            {
                iTween.Stop(this.btn_amo_shuriken.gameObject);
                this.btn_amo_shuriken.transform.localScale = Vector3.one;
            }
        }
        else
        {
            // Any weapon other than Bow or star has no ammo to show, so the panel hides itself.
            base.gameObject.SetActive(false);
        }
    }
}
