/*
 * Builds and runs the campaign's main screen from a theme-bundle prefab. The factory instantiates
 * it, and Show wires the two buttons, registers the table callbacks and writes the player's level,
 * name, play count, points and coupon count. Start then reloads the table and fetches the profile
 * photo. The rank table takes its row count and each row's uid and point from the shared
 * FENRARIXSpecialCampaignData instance; names and photos arrive later through coroutines that run
 * on this popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalsaVia.PopUp;
using ZalsaVia.View;
using Hashtable = System.Collections.Hashtable;
using ZalsaVia.Button;

/// <summary>
/// Main campaign popup. Stats are filled once in Show, the countdown is refreshed every frame, and
/// the top-rank table reads FENRARIXSpecialCampaignData through the callbacks below.
/// </summary>
public class FENRARIXSpecialCampaignMainPopup : FENRARIXPopUp {
    
    public FENRARIXTableView m_tableView;
    public GameObject m_topRankCell;
    public ZalsaVia.Button.FENRARIXButton m_buttonShowRule;
	public ZalsaVia.Button.FENRARIXButton m_buttonClose;

    public tk2dTextMesh m_textUserLevel;
    public SpriteRenderer m_userProfilePic;
    public tk2dTextMesh m_textUserName;
	public tk2dTextMesh m_textGamePlay;
	public tk2dTextMesh m_textPoint;
	public tk2dTextMesh m_textCoupon;
	public tk2dTextMesh m_textDay;
	public tk2dTextMesh m_textTime;

    public static FENRARIXSpecialCampaignMainPopup createMainPopup() {
        Vector3 position = new Vector3(0f, 0f, 0f);

        var prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load (DummyResources.THEME_BUNDLE.AssetBundleName, FENRARIXSpecialCampaignData.SPECIAL_EVENT_MAIN_POPUP);
        GameObject popupObject = (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);

        FENRARIXSpecialCampaignMainPopup popUp = popupObject.GetComponent<FENRARIXSpecialCampaignMainPopup>();

        // autoHide is set false before the popup is returned, so closing is left to the two
        // buttons, which go through FENRARIXPopUpController.
        popUp.autoHide = false;

        return popUp;
    }
    
    /// <summary>
    /// Both countdown texts are rewritten every frame from the campaign data, so they follow the
    /// expiry without a separate timer.
    /// </summary>
    public void Update() {
		m_textDay.text = FENRARIXSpecialCampaignData.GetInstance().getSpecialCampaignExpireDay();
		m_textTime.text = FENRARIXSpecialCampaignData.GetInstance().getSpecialCampaignExpireTime();
    }
    
    public override IEnumerator Show()
    {
        gameObject.SetActive(true);
        
        // Registers the callbacks the table calls for layout and cells; ReloadData in Start
        // depends on this having already run.
        m_tableView.Init(0f, GetHeightForRowAtIndexPath, GetNumberOfSections, GetNumberOfRowsForSection, GetCellForIndexPath, GetPositionXForRowAtIndexPath, DidSelectRowAtIndexPath);

        // Each string must match a handler's method name exactly, and the compiler does not check
        // it, so renaming a handler breaks its button silently.
        m_buttonShowRule.AddEventListener(this, "onClickButtonRule");
        m_buttonClose.AddEventListener(this, "onClickButtonClose");

        m_textUserLevel.text = GameState.Instance.dummyUser.level.ToString();
        m_textUserName.text = GameState.Instance.userName;

        m_textGamePlay.text = FENRARIXSpecialCampaignData.GetInstance().userSpecialCampaignGamePlay;
        m_textPoint.text = FENRARIXSpecialCampaignData.GetInstance().userSpecialCampaignPoint;
        // int.Parse throws if the play count is not an integer string. Integer division already
        // floors, so 37 plays gives 37 / 10 = 3 coupons, and FloorToInt leaves 3 unchanged.
        m_textCoupon.text = Mathf.FloorToInt(int.Parse(FENRARIXSpecialCampaignData.GetInstance().userSpecialCampaignGamePlay) / 10).ToString();

        // base.Show runs as its own coroutine, so this method ends at once without waiting for it.
        StartCoroutine(base.Show());		
    
        yield break;
    }
    
    public void onClickButtonRule(ZalsaVia.Button.FENRARIXButton button) {
        // This popup is closed before the rule popup is added, so the two are never open together
        // from this path.
        FENRARIXPopUpController.GetInstance().close(this);
        FENRARIXPopUpController.GetInstance().add(FENRARIXSpecialCampaignRulePopup.createRulePopup());
    }
    
    public void onClickButtonClose(ZalsaVia.Button.FENRARIXButton button) {
        FENRARIXPopUpController.GetInstance().close(this);
    }
    
    public override void Start()
    {
        m_tableView.ReloadData();
        // The photo is loaded asynchronously at 42 by 42. The coroutine belongs to this popup and
        // stops if its GameObject is destroyed.
        StartCoroutine(FENRARIXFacebookController.Instance.setFBPhotoForUID(GameState.Instance.uid, m_userProfilePic, 42, 42));
    }
    
    /// <summary>
    /// Fixed layout: every row sits at x 0 with a height of 62.
    /// </summary>
    private float GetPositionXForRowAtIndexPath(FENRARIXTableIndexPath indexPath)
    {
        return 0f;
    }
    
    private float GetHeightForRowAtIndexPath(FENRARIXTableIndexPath indexPath)
    {
        return 62f;
    }

    private int GetNumberOfSections()
    {
        return 1;
    }

    private int GetNumberOfRowsForSection(int section)
    {
        // One row per top-rank entry; an empty list shows an empty table.
        return FENRARIXSpecialCampaignData.GetInstance().topRankList.Count;
    }

    private GameObject GetCellForIndexPath(FENRARIXTableIndexPath indexPath)
    {
		// Reuses a pooled cell with this name when the table has one; otherwise a fresh one is
		// built.
		GameObject cell = m_tableView.DequeueReusableCellWithName("TopRankTemplate");
        if (cell == null)
        {
            cell = CreateNewCell();
        }

        FENRARIXSpecialCampaignTopRankCell cellData = cell.GetComponent<FENRARIXSpecialCampaignTopRankCell>();
        // The rank shown is one-based, so row 0 reads "1".
        cellData.m_rankNumber.text = (indexPath.row + 1).ToString();
		
        // Name and photo are looked up by uid in coroutines and fill in after this method returns,
        // while the point below is set at once.
        StartCoroutine(FENRARIXFacebookController.Instance.setUserNameForUID(FENRARIXSpecialCampaignData.GetInstance().topRankList[indexPath.row].getUid(), cellData.m_rankName));
		StartCoroutine(FENRARIXFacebookController.Instance.setFBPhotoForUID(FENRARIXSpecialCampaignData.GetInstance().topRankList[indexPath.row].getUid(), cellData.m_rankPhoto, 42, 42));
			
		cellData.m_rankPoint.text = FENRARIXSpecialCampaignData.GetInstance().topRankList[indexPath.row].getPoint();

        return cell;
    }
    
    private void DidSelectRowAtIndexPath(FENRARIXTableIndexPath indexPath)
    {
    }
    
    private GameObject CreateNewCell()
    {
        GameObject cell = (GameObject)Instantiate(m_topRankCell, new Vector3(0f, 0f, 0f), Quaternion.identity);
        // Gives the clone the same name that GetCellForIndexPath dequeues by, replacing Unity's
        // default "(Clone)" suffix.
        cell.name = "TopRankTemplate";

        return cell;
    }
}
