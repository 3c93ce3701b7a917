/// <summary>
/// The analytics calls that SeldeRioAnalytic lacks (login and logout, errors, emoticons and
/// stickers, the shop's opening, server changes, quick joins and reconnects), written the same way:
/// each sends one tracker event as category, action and label. The other analytics calls go to
/// SeldeRioAnalytic directly. Renaming any string breaks continuity with data already reported.
/// </summary>
public static class DummyAnalytic {

    public static void UserLogin(string uid){
        TrackerController.Instance.sendEvent("User", "Login", uid);
    }

    public static void UserLogout(string uid){
        TrackerController.Instance.sendEvent("User", "Logout", uid);
    }

    /// <summary>
    /// Where the error happened: the class as the action's suffix and the method as the label.
    /// </summary>
    public static void UserError(string className, string methodName){
        TrackerController.Instance.sendEvent("User", "Error: " + className, methodName);
    }

    public static void UserUseEmoticon(string emoticonName){
        TrackerController.Instance.sendEvent("User", "UseEmoticon", emoticonName);
    }

    /// <summary>
    /// The sticker set's name as the action's suffix and the sticker's id as the label, so each
    /// set reports as its own action.
    /// </summary>
    public static void UserUseSticker(string stickerSetName, string stickerId){
        TrackerController.Instance.sendEvent("User", "UseSticker: " + stickerSetName, stickerId);
    }

    public static void OpenShopOnMobile(){
        TrackerController.Instance.sendEvent("Shop", "OpenShopOnMobile", string.Empty);
    }

    /// <summary>
    /// Sent as the number's text.
    /// </summary>
    public static void ChangeServer(int serverId){
        TrackerController.Instance.sendEvent("Server", "ChangeServer", serverId.ToString());
    }

    public static void QuickJoin(){
        TrackerController.Instance.sendEvent("Room", "QuickJoin", string.Empty);
    }

    /// <summary>
    /// The caller's filter text (mode_turnTime_rate) as the label.
    /// </summary>
    public static void QuickJoinWithCondition(string condition){
        TrackerController.Instance.sendEvent("Room", "QuickJoinWithCondition", condition);
    }

    public static void ReconnectInGame(){
        TrackerController.Instance.sendEvent("Room", "ReconnectInGame", string.Empty);
    }

    public static void ReconnectMoka(){
        TrackerController.Instance.sendEvent("Room", "ReconnectMoka", string.Empty);
    }
}
