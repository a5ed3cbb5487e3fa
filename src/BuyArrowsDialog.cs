/*
 * Modal purchase dialog for arrow or shuriken packs. The caller sets mMode before activating it;
 * OnEnable then freezes game time, subscribes to the in-app success event and swaps in the message
 * sprite and offer buttons for that mode. A click either starts a store purchase, opens the store
 * object, or dismisses the dialog and unfreezes time. A successful purchase, from the event or the
 * public callbacks, is matched against the four product tags and adds the matching count to the
 * pending arrows or shurikens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class BuyArrowsDialog : MonoBehaviour
{
    public Button btn_arrows_offer1;
    public Button btn_arrows_offer2;
    public Button btn_dismiss;
    public Button btn_shuriken_offer1;
    public Button btn_shuriken_offer2;
    public Button btn_store;
    public Image dlg_msg;
    public NinjaGamePlayManager gameManager;
    /// <summary>
    /// Read only in OnEnable, so changing it while the dialog is already active has no visible
    /// effect until it is enabled again.
    /// </summary>
    public BuyDialogMode mMode;
    [Space(30)]
    public Sprite msgArrows;
    public Sprite msgShurikens;
    private string selectedTestId = string.Empty;
    [Space(30)]
    public GameObject storeObject;

    private void OnEnable()
    {
        // A timeScale of 0 pauses time-based gameplay while the dialog is open; in this class only
        // the dismiss button sets it back to 1.
        Time.timeScale = 0f;
        InAppConsoli.InappSuccess += this.OnSuccessfullMarketPurchase;
        switch (this.mMode)
        {
            case BuyDialogMode.Mode_Arrows:
                this.dlg_msg.sprite = this.msgArrows;
                this.btn_arrows_offer1.gameObject.SetActive(true);
                this.btn_arrows_offer2.gameObject.SetActive(true);
                this.btn_shuriken_offer1.gameObject.SetActive(false);
                this.btn_shuriken_offer2.gameObject.SetActive(false);
                break;

            case BuyDialogMode.Mode_Shurikens:
                this.dlg_msg.sprite = this.msgShurikens;
                this.btn_arrows_offer1.gameObject.SetActive(false);
                this.btn_arrows_offer2.gameObject.SetActive(false);
                this.btn_shuriken_offer1.gameObject.SetActive(true);
                this.btn_shuriken_offer2.gameObject.SetActive(true);
                break;
        }
    }

    private void OnDisable()
    {
        // After this unsubscribe, a hidden dialog no longer credits purchases from the event.
        InAppConsoli.InappSuccess -= this.OnSuccessfullMarketPurchase;
    }

    void Start()
    {
        
    }

    public void OnButtonClicked(Button btn)
    {
        Debug.Log("OnButtonClciked");
        // Buttons are compared against the assigned references; a button that matches none of them
        // does nothing.
        if (btn.Equals(this.btn_store))
        {
            // Tells the store which scene to return to before the store object is shown and this
            // dialog is hidden.
            StoreScene.CallbackLevelName = "GamePlayNew2";
            this.storeObject.SetActive(true);
            base.gameObject.SetActive(false);
        }
        else if (btn.Equals(this.btn_arrows_offer1))
        {
            IAPPlugin.BuyProduct(GameConstants.string_Tag_For_InApp_Buy_30_Arrows);
        }
        else if (btn.Equals(this.btn_arrows_offer2))
        {
            IAPPlugin.BuyProduct(GameConstants.string_Tag_For_InApp_Buy_60_Arrows);
        }
        else if (btn.Equals(this.btn_shuriken_offer1))
        {
            IAPPlugin.BuyProduct(GameConstants.string_Tag_For_InApp_Buy_50_Shurikens);
        }
        else if (btn.Equals(this.btn_shuriken_offer2))
        {
            IAPPlugin.BuyProduct(GameConstants.string_Tag_For_InApp_Buy_100_Shurikens);
        }
        else if (btn.Equals(this.btn_dismiss))
        {
            Time.timeScale = 1f;
            base.gameObject.SetActive(false);
        }
    }

    public void PurchaseSuccessfullEvent(string pid)
    {
        this.OnSuccessfullMarketPurchase(pid);
    }

    public void RestoreSuccessfullEvent(string pid)
    {
        // A restore credits the pack exactly as a new purchase would.
        this.PurchaseSuccessfullEvent(pid);
    }

    public void OnSuccessfullMarketPurchase(string pid)
    {
        Debug.Log("Buy Arrow Dialog ****** OnSuccessfullPurchase *****  pid = " + pid);
        // Any product id other than the four tags is logged and otherwise ignored.
        if (pid == GameConstants.string_Tag_For_InApp_Buy_30_Arrows)
        {
            GameConstants.AddToPendingArrows(30);
        }
        else if (pid == GameConstants.string_Tag_For_InApp_Buy_60_Arrows)
        {
            GameConstants.AddToPendingArrows(60);
        }
        else if (pid == GameConstants.string_Tag_For_InApp_Buy_50_Shurikens)
        {
            GameConstants.AddToPendingShurrikens(50);
        }
        else if (pid == GameConstants.string_Tag_For_InApp_Buy_100_Shurikens)
        {
            GameConstants.AddToPendingShurrikens(100);
        }
    }

    public enum BuyDialogMode
    {
        Mode_Arrows,
        Mode_Shurikens
    }
}
