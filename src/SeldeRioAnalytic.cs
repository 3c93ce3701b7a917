/*
 * Turns user actions into analytics events by calling TrackerController.Instance.sendEvent with a
 * category, an action and a label. Each method forwards fixed category and action text. The only
 * logic is in StartPlayVideoAdsWithCurrentChip, which puts the chip count into a bucket and adds
 * that bucket to the action text.
 */
using UnityEngine;

public class SeldeRioAnalytic {

    // Record Condition 
    public static void DummyPlayWithCondition(string roomCondition, string roomValue){
        // Both arguments pass through unchanged as action and label under the Room category.
        TrackerController.Instance.sendEvent("Room", roomCondition, roomValue);
    }

    public static void ShowPopupVideoAdsCondition(){
        // Events with nothing more to report send string.Empty as the label.
        TrackerController.Instance.sendEvent("VideoAds", "ShowPopupCondition", string.Empty);
    }

    public static void StartPlayVideoAds(){
        TrackerController.Instance.sendEvent("VideoAds", "Start", string.Empty);
    }

    public static void StartPlayVideoAdsWithCurrentChip(int currentChip){

        string currentChipLabel = string.Empty;

        // The checks run from the top and use strict greater-than, so a value on a boundary falls
        // into the lower bucket. For example, 500000 gets the 50,001 - 500,000 label and 3000 gets
        // 0 - 3,000. Zero and negative counts also reach the last branch.
        if(currentChip > 500000)
            currentChipLabel = "มากกว่า 500,000";
        else if (currentChip > 50000)
            currentChipLabel = "50,001 - 500,000";
        else if(currentChip > 10000)
            currentChipLabel = "10,001 - 50,000";
        else if(currentChip > 3000)
            currentChipLabel = "3,001 - 10,000";
        else
            currentChipLabel = "0 - 3,000";

        // The bucket label is added to the action after "StartWithChip: ", and the label argument
        // stays empty.
        TrackerController.Instance.sendEvent("VideoAds", "StartWithChip: " + currentChipLabel, string.Empty);
    }    

    public static void FinishPlayVideoAds(){
        TrackerController.Instance.sendEvent("VideoAds", "Finish", string.Empty);
    }

    public static void ShopBuyGold(string itemName){
        TrackerController.Instance.sendEvent("Shop", "Buy Gold", itemName);
    }

    public static void ShopBuyGoldFinish(string itemName){
        TrackerController.Instance.sendEvent("Shop", "Buy Gold Finish", itemName);
    }

    public static void ShopBuyChip(string itemName){
        TrackerController.Instance.sendEvent("Shop", "Buy Chip", itemName);
    }

    public static void ShowInbox(){
        TrackerController.Instance.sendEvent("Inbox", "OpenInbox", string.Empty);
    }

    public static void CloseInbox(){
        TrackerController.Instance.sendEvent("Inbox", "CloseInbox", string.Empty);
    }

    public static void ReceiveItemFromInbox(string inboxType){
        TrackerController.Instance.sendEvent("Inbox", "ReceiveItem", inboxType);
    }

    public static void ShowNews(){
        TrackerController.Instance.sendEvent("News", "OpenNews", string.Empty);
    }

    public static void CloseNews(){
        TrackerController.Instance.sendEvent("News", "CloseNews", string.Empty);
    }

    public static void ChangeNewsPage(int page){
        // The page number is sent in the label as its decimal string.
        TrackerController.Instance.sendEvent("News", "ChangePage", page.ToString());
    }

    public static void ShowPopupRegisterSpecialCampaign(){
        TrackerController.Instance.sendEvent("SpecialCampaign", "ShowPopupRegister", string.Empty);
    }

    public static void ShowPopupSpecialCampaignRule(){
        TrackerController.Instance.sendEvent("SpecialCampaign", "ShowPopupRule", string.Empty);
    }

    public static void RegisterSpecialCampaign(){
        TrackerController.Instance.sendEvent("SpecialCampaign", "Register", string.Empty);
    }

    public static void ShowAllScore(){
        TrackerController.Instance.sendEvent("SpecialCampaign", "ShowAllScore", string.Empty);
    }
}
