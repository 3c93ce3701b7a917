using UnityEngine;

/// <summary>
/// Dummy application update popup. 
/// </summary>
public class DummyApplicationUpdatePopup {
    /// <summary>
    /// The simple dialog popup.
    /// </summary>
    private DummySimpleDialogPopup simpleDialogPopup;
    /// <summary>
    /// The dialog.
    /// </summary>
    private GameObject dialog;
    /// <summary>
    /// The title.
    /// </summary>
    private string title;
    /// <summary>
    /// The message.
    /// </summary>
    private string msg;

    /// <summary>
    /// Initializes a new instance of the <see cref="DummyApplicationUpdatePopup"/> class.
    /// </summary>
    public DummyApplicationUpdatePopup() {
        this.title = "แจ้งเตือน";
        this.msg = "ดัมมี่ของนายท่าน\nเป็นเวอร์ชั่นเก่า \nกรุณากดปุ่ม ตกลง เพื่อ\nดาวน์โหลดเวอร์ชั่นล่าสุด\nก่อนนะนายท่าน";
        // The title and message are set before init because init copies them into the popup.
        init();
    }

    /// <summary>
    /// Method that initializes some values.
    /// </summary>
    private void init() {
        Vector3 screenPosition = new Vector3(0, 0, 0);

        GameObject resDialog = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/simplePopup");
        this.dialog = ((GameObject)GameObject.Instantiate(resDialog, screenPosition, Quaternion.identity));
        this.simpleDialogPopup = dialog.GetComponent<DummySimpleDialogPopup>();

        this.simpleDialogPopup.title = this.title;
        this.simpleDialogPopup.message = this.msg;
        // The listener is bound by method name, so the handler name must stay as it is.
        this.simpleDialogPopup.buttonOK.AddEventListener(this, "onClickButtonOK");
    }

    /// <summary>
    /// Gets the FENRARIX PopUp
    /// </summary>
    /// <returns>FENRARIX PopUp</returns>
    public ZalsaVia.PopUp.FENRARIXPopUp getFENRARIXPopUp() {
        return this.simpleDialogPopup;
    }

    /// <summary>
    /// Opens the store page for the current platform, then closes the popup.
    /// </summary>
    /// <param name="button">Button.</param>
    private void onClickButtonOK(ZalsaVia.Button.FENRARIXButton button) {
        // Facebook has no store page to open, so the popup just closes there.
        if (Game.OS_TYPE == OSType.FACEBOOK) {
            //none
        }
        else if (Game.OS_TYPE == OSType.IOS) {
            Application.OpenURL("https://itunes.apple.com/th/app/dam-mi/id000000000?mt=8");
        }
        else if (Game.OS_TYPE == OSType.ANDROID) {
            Application.OpenURL("market://details?id=com.selderio.dummyth");
        }
        // The popup closes on every platform, even when no store page was opened.
        FENRARIXPopUpController.GetInstance().close(this.simpleDialogPopup);
    }
}
