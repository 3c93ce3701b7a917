/*
 * Drives the special-campaign panel through a static instance reference. Awake registers the
 * instance and, if the campaign is closed, deactivates the object. Otherwise it adds a theme
 * background when the theme bundle contains it, wires the register and show-more buttons, and
 * shows either the register prompt or the user's points. onUpdateData lets other code redo that
 * choice while an instance exists, and OnDestroy clears the reference. Update rewrites the expiry
 * day and time texts every frame.
 */
using UnityEngine;
using ZalsaVia.Button;

public class FENRARIXSpecialCampaignController : MonoBehaviour {

	private static FENRARIXSpecialCampaignController	instance;

	public GameObject m_registerGameObject;
	public GameObject m_userPointGameObject;

	public FENRARIXButton	m_buttonRegister;
	public FENRARIXButton	m_buttonShowMore;

	public tk2dTextMesh	m_textUserPoint;
	public tk2dTextMesh	m_textDayLeft;
	public tk2dTextMesh	m_textTimeLeft;

	public static void onUpdateData()
	{
		// Static entry point; it does nothing before Awake has run or after OnDestroy.
		if(instance != null)
		{
			instance.changeStateRegister();
		}
	}

	public void OnDestroy()
	{
		// Clearing the static reference keeps onUpdateData from reaching a destroyed panel.
		instance = null;
	}
	
	public void Awake()
	{
		// instance is set even when the campaign is closed, so onUpdateData can still reach the
		// deactivated panel.
		instance = this;
		if(FENRARIXSpecialCampaignData.GetInstance().isOpenSpecialCampaign)
		{
			this.changeTheme();
			
			m_buttonRegister.AddEventListener (this, "onClickButtonRegister");
			m_buttonShowMore.AddEventListener(this, "onClickButtonShowMore");
			
			// Picks the register prompt or the points view before any point refresh is requested.
			changeStateRegister(); 
			
			if(FENRARIXSpecialCampaignData.GetInstance().isUserRegisterSpecialCampaign)
			{
				// A point refresh is requested only for users who have already registered.
				FENRARIXSpecialCampaignData.GetInstance().refreshUserSpecialCampaignPoint();
			}
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	public void Update()
	{
		m_textDayLeft.text = FENRARIXSpecialCampaignData.GetInstance().getSpecialCampaignExpireDay();
		m_textTimeLeft.text = FENRARIXSpecialCampaignData.GetInstance().getSpecialCampaignExpireTime();
	}
	
	public void changeStateRegister()
	{
		if(!FENRARIXSpecialCampaignData.GetInstance().isUserRegisterSpecialCampaign)
		{
			m_userPointGameObject.SetActive(false);
			m_registerGameObject.SetActive(true);
		}
		else
		{
			m_registerGameObject.SetActive(false);
			m_userPointGameObject.SetActive(true);
			
			// Shown only in the registered state; it shows the points held when this method runs.
			m_textUserPoint.text = FENRARIXSpecialCampaignData.GetInstance().userSpecialCampaignPoint.ToString();
		}	
	}

	public void onClickButtonRegister(FENRARIXButton button)
	{
		SeldeRioAnalytic.ShowPopupRegisterSpecialCampaign();
		FENRARIXPopUpController.GetInstance().add(FENRARIXSpecialCampaignRegisterPopup.createRegisterPopup());
	}

	public void onClickButtonShowMore(FENRARIXButton button)
	{
		SeldeRioAnalytic.ShowAllScore();
		GameState.Instance.requestTopRankSpecialCampaign();
	}

	private void changeTheme()
	{
		if(FENRARIXDownloadAssetBundleController.GetInstance ().AssetBundleContain (DummyResources.THEME_BUNDLE.AssetBundleName, FENRARIXSpecialCampaignData.SPECIAL_EVENT_PREFAB_THEME))
		{
			Object prefab  = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, FENRARIXSpecialCampaignData.SPECIAL_EVENT_PREFAB_THEME);
			GameObject background = (GameObject) Object.Instantiate(prefab);
			
			// SetParent without a second argument keeps the background's world position.
			background.transform.SetParent(this.gameObject.transform);
		}
	}
}
