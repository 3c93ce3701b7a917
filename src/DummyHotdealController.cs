/*
 * Shows a hot-deal buy button priced from the in-app purchase service. Start registers the button,
 * publishes the purchase id in the static hotDealID and hides the button until a price is known. A
 * coroutine registers the product with the service once per GameState. Update removes the object
 * once GameState has no hot deal, and otherwise polls until product details give a price. A click
 * opens a purchase popup from the theme asset bundle, and its OK button starts the purchase.
 */
using UnityEngine;
using System.Collections;

public class DummyHotdealController : MonoBehaviour
{   
	#region VARIABLE
	
	/// <summary>
	/// Static, so it holds the purchase id of the last instance that started with a button.
	/// </summary>
	public static string hotDealID;

	#endregion

	#region PUBLIC_VARIABLE
	
	[SerializeField] string m_purchaseID;
	[SerializeField] string m_purchasePopup;
	[SerializeField] ZalsaVia.Button.FENRARIXButton m_hotDealButton = null;
	[SerializeField] tk2dTextMesh m_hotDealTitle = null;

    #endregion
	
	#region PRIVATE_VARIABLE

	/// <summary>
	/// Null until product details arrive, and Update keeps polling while it is null or empty.
	/// </summary>
	private string m_hotDealPrice = null;
	
	private DummySimpleDialogPopup simpleDialogPopup;
	
	#endregion 

    #region MONOBEHAVIOR_METHOD
    
	void Start()
	{
		if (m_hotDealButton != null)
		{
			m_hotDealButton.AddEventListener (this, "onClickHotDealButton");
			hotDealID = m_purchaseID;
			// The button stays hidden until Update has a price to show on it.
			m_hotDealButton.gameObject.SetActive (false);
		}
		else
			Destroy(this.gameObject);
        
		m_hotDealPrice = null;
		StartCoroutine("startSetupIAP");
	}
	
    void Update()
    {
		if( !GameState.GetInstance().isHaveHotDeal )
		{
			GameState.GetInstance().isHaveHotDeal = false;
			Destroy(this.gameObject);
		}
		else
		{
			if (string.IsNullOrEmpty(m_hotDealPrice))
			{
				if (pritaza.RemoteIap_v2.instance.IsReady())
				{
					// The service can be ready before it has details for this id, so a null
					// product leaves the button hidden and is tried again next frame.
					pritaza.ProductDetails product = pritaza.RemoteIap_v2.instance.GetProductDetails(m_purchaseID);
					if (product != null)
					{
						m_hotDealButton.gameObject.SetActive(true);
						m_hotDealPrice = product.price;
						m_hotDealTitle.text = m_hotDealPrice;
					}
				}
			}
		}
    }

    #endregion

    #region PRIVATE_METHOD
    
	IEnumerator startSetupIAP()
	{
		// The flag is on GameState, so only the first hot deal in a session registers the product
		// and runs SetupIAP.
		if (GameState.GetInstance().isHotDealAlreadySetupIAP)
			yield break;
		
		yield return new WaitUntil(() => 
		{
			return pritaza.RemoteIap_v2.instance.IsReady();
		});
		// Set right after the wait so that later instances skip straight out at the check above.
		GameState.GetInstance().isHotDealAlreadySetupIAP = true;
        
		pritaza.RemoteIap_v2.instance.addProductId(m_purchaseID);
		pritaza.RemoteIap_v2.instance.SetupIAP();
	}
	
    #endregion

    #region CALL_BACK_METHOD
    
	private void onClickHotDealButton(ZalsaVia.Button.FENRARIXButton button)
	{   
		// When the theme bundle lacks the popup asset, the click does nothing.
		if (FENRARIXDownloadAssetBundleController.GetInstance().AssetBundleContain(DummyResources.THEME_BUNDLE.AssetBundleName, m_purchasePopup))
		{
			Vector3 position = new Vector3(0f, 0f, 0f);
			Object prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, m_purchasePopup);
			GameObject dialogGameObject = (GameObject)GameObject.Instantiate(prefab, position, Quaternion.identity);
			simpleDialogPopup = dialogGameObject.GetComponent<DummySimpleDialogPopup>();
			simpleDialogPopup.buttonCancel.AddEventListener(this, "onClickCloseButton");
			simpleDialogPopup.buttonOK.AddEventListener(this, "onClickBuyButton");
			// The popup title shows the same price string as the button.
			simpleDialogPopup.m_title.text = m_hotDealPrice;
			FENRARIXPopUpController.GetInstance().add(simpleDialogPopup);
		}
	}
	
	private void onClickCloseButton( ZalsaVia.Button.FENRARIXButton button )
	{
		FENRARIXPopUpController.GetInstance().close(simpleDialogPopup);
	}
	
	void onClickBuyButton(ZalsaVia.Button.FENRARIXButton button)
	{
		
		FENRARIXPopUpController.GetInstance().close(simpleDialogPopup);
		// Raycasts are turned off for every object while the purchase runs, and back on as the
		// shop's are (on GameState, which outlives this object once the deal is bought).
		FENRARIXRaycastController.DisableRaycastAllObjectExcept(null);
		pritaza.RemoteIap_v2.instance.Purchase(m_purchaseID);
		GameState.GetInstance().StartCoroutine(DummyShopScene.avoidDuplicatePurchase());
	}


    #endregion
}
