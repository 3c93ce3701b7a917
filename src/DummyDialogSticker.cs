/*
 * Sticker picker with a horizontally scrolling row of sticker sets and a grid of sticker icons for
 * the chosen set. On Start, one button is built per sticker-type item in the shop list, laid out
 * 64 units apart inside a container object. The first set the player owns is then selected, which
 * loads that set's icons. The left and right buttons set a target for the container, which Update
 * eases toward each frame. A clicked icon sends an id made from the set's position in the row and
 * the icon's number.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalsaVia.PopUp;
using ZalsaVia.Button;
using fenrarix.dummy.shop;
using fenrarix.dummy.util;

public class DummyDialogSticker : FENRARIXPopUp
{
	public tk2dTextMesh m_textStickerName;
	public FENRARIXButton m_buttonClose;
	
	//Menu Button
	public FENRARIXButton m_buttonLeft;
	public FENRARIXButton m_buttonRight;

	//Inventory Sticker
	public GameObject m_bgNoSticker;
	public GameObject m_bgStickerSelect;
	public GameObject[] m_stickerList;


	/// <summary>
	/// Item id of the set whose icons are currently shown; onClickStickerIcon looks it up in
	/// m_buttonMenuSticker.
	/// </summary>
	private int m_currentStickerSet;


	//Animation
	private Vector3 targetPosition;
	/// <summary>
	/// Maps each created set button to its item id; its key order is also the row order used to
	/// build sticker ids.
	/// </summary>
	private Dictionary<GameObject,int> m_buttonMenuSticker;
	public float m_startOffSet;
	public float m_endOffSet;
	/// <summary>
	/// Both the spacing between set buttons and the distance one left or right press moves the row.
	/// </summary>
	private int menuWidth = 64;
	private GameObject m_containerMenu;
	private GameObject m_firstMenu;
	private GameObject m_lastMenu;
	private Animate m_animateMenu;
	private enum Animate{Left,Right}
	private bool isHasSticker;
	
	public DummyDialogSticker():base()
	{

	}

	public override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// The order matters: initStickerMenu fills the button map that initDefaultSticker searches,
	/// and initButtonEvent names the icons 1 to N before any set is loaded.
	/// </summary>
	public override void Start()
	{
		base.Start();
		initStickerMenu();
		initButtonEvent();
		initDefaultSticker();
		autoHide = false;
	}

	private void initStickerMenu()
	{
		List<DummyInventoryItem> listItems = DummyItemShop.GetInstance().getInventoryItemsByItemTypeID(ItemTypeID.STICKER);
		m_buttonMenuSticker = new Dictionary<GameObject,int>();
		DummyInventory inventory = GameState.GetInstance().inventory;
		
		//Create Container for all button
		m_containerMenu = new GameObject("ContainerMenu");
		m_containerMenu.transform.parent = gameObject.transform;
		
		//Put bgSelection for parent
		m_bgStickerSelect.transform.parent = m_containerMenu.transform;
		
		int itemIndex = 0;
		
		foreach(DummyInventoryItem itemData in listItems)
		{
			string key = "icon_inventory_id_"+itemData.itemId;

			Object themeAssetObject = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.STICKER_BUNDLE.AssetBundleName, key);
			GameObject stickerMenu = MonoBehaviour.Instantiate(themeAssetObject) as GameObject;
			stickerMenu.name = key;

			float stickerMenu_y = 517f;
			float stickerMenu_z = -0.01f;
			// For example, the third item (index 2) with m_startOffSet 100 is placed at x = 64 × 2
			// + 100 = 228.
			float stickerMenu_x = menuWidth*itemIndex + m_startOffSet;
			
			stickerMenu.transform.parent = m_containerMenu.transform;		
			stickerMenu.transform.position = new Vector3(stickerMenu_x, stickerMenu_y, stickerMenu_z);
			stickerMenu.GetComponent<SpriteRenderer>().sortingLayerName = "Popup";
			stickerMenu.GetComponent<SpriteRenderer>().sortingOrder = 5;
			
			// Add throws on a duplicate key, but each key here is a freshly instantiated object.
			m_buttonMenuSticker.Add(stickerMenu,itemData.itemId);

			// The first and last buttons are remembered so slideMenu can stop the row at either
			// edge.
			if(m_firstMenu == null) m_firstMenu = stickerMenu;
			m_lastMenu = stickerMenu;
			
			//Add Event
			stickerMenu.GetComponent<FENRARIXButtonActive>().AddEventListener(this, "onClickStickerSet");
			
			// Sets the player owns are given SetIsActive(false) and the others true, the same call
			// onClickStickerSet makes on a selected set.
			if( inventory.hasItem(itemData.itemId) )
			{
				stickerMenu.GetComponent<FENRARIXButtonActive>().SetIsActive(false);
			}
			else
			{
				stickerMenu.GetComponent<FENRARIXButtonActive>().SetIsActive(true);
			}
			
			itemIndex++;
		}
	}
	
	/// <summary>
	/// Picks the first owned set in shop-list order and selects it as if it had been clicked. If
	/// nothing is owned, or the list is empty, isHasSticker stays false and the no-sticker
	/// background is shown instead of the selection frame.
	/// </summary>
	private void initDefaultSticker()
	{
		
		DummyInventory inventory = GameState.GetInstance().inventory;
		List<DummyInventoryItem> listItems = DummyItemShop.GetInstance().getInventoryItemsByItemTypeID(ItemTypeID.STICKER);
		
		foreach(DummyInventoryItem itemData in listItems)
		{
			if( inventory.hasItem(itemData.itemId ) )
			{
				isHasSticker = true;
				m_currentStickerSet = itemData.itemId;
				
				foreach(GameObject inventoryMenu in m_buttonMenuSticker.Keys)
				{
					if( m_buttonMenuSticker[inventoryMenu] == m_currentStickerSet )
					{
						m_bgStickerSelect.transform.position = inventoryMenu.transform.position;
						onClickStickerSet(inventoryMenu.GetComponent<FENRARIXButtonActive>());
						break;
					}
				}
				// Stops at the first owned set, so later owned sets never change the default.
				break;
			}
			else
			{
				//Init default sticker selection if not has any sticker.
				isHasSticker = false;				
			}
		}
		
		//Hide bgStickerSelection
		if( isHasSticker )
		{
			m_bgNoSticker.SetActive(false);	
		}
		else
		{
			m_bgNoSticker.SetActive(true);
			m_bgStickerSelect.SetActive(false);			
		}
	}
	
	private void initButtonEvent()
	{
		int i = 1;
		
		foreach( GameObject stickerIcon in m_stickerList )
		{
			stickerIcon.GetComponent<FENRARIXButton>().AddEventListener(this, "onClickStickerIcon");				
			stickerIcon.name = i.ToString();
			i++;
		}
		
		m_buttonClose.AddEventListener(this, "onClickButtonClose");
		m_buttonLeft.AddEventListener(this, "onClickButtonLeft");
		m_buttonRight.AddEventListener(this, "onClickButtonRight");
	}
	
	/// <summary>
	/// Loads the icons for one set from the sticker bundle using the key pattern set id then icon
	/// number, with the number starting at 1. Any icon slot with no matching asset is hidden, so
	/// sets with fewer stickers than slots show only their own.
	/// </summary>
	private void updateStickerIcon(int sticker_set_id)
	{
		int i = 1;
		foreach( GameObject stickerIcon in m_stickerList )
		{
			stickerIcon.SetActive(true);
			
			string key = "sticker_inventory_id_"+sticker_set_id+"_"+i;
		
			GameObject stickerObject = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.STICKER_BUNDLE.AssetBundleName, key) as GameObject;
			
			if( stickerObject != null)
			{
				stickerIcon.GetComponent<SpriteRenderer>().sprite = stickerObject.GetComponent<SpriteRenderer>().sprite;
				stickerIcon.GetComponent<FENRARIXButton>().SetNormalSprite(stickerObject.GetComponent<SpriteRenderer>().sprite);
				stickerIcon.GetComponent<FENRARIXButton>().MouseDownButtonSpite = stickerObject.GetComponent<SpriteRenderer>().sprite;
			}
			else
			{
				stickerIcon.SetActive(false);
			}
			
			
			i++;
		}
	}
	
	/// <summary>
	/// Also called directly by initDefaultSticker. It assumes the button is a key in
	/// m_buttonMenuSticker and that the inventory holds an item with that id for its name.
	/// </summary>
	private void onClickStickerSet(FENRARIXButtonActive button)
	{
		//Hide Sticker Selection
		button.SetIsActive(false);
		
		int sticker_set_id = m_buttonMenuSticker[button.gameObject];
		
		m_currentStickerSet = sticker_set_id;
		
		//Move BG
		m_bgStickerSelect.transform.position = button.gameObject.transform.position;
		
		DummyInventory inventory = GameState.GetInstance().inventory;
		m_textStickerName.text = inventory.getItemById(sticker_set_id).itemName;
		
		updateStickerIcon(sticker_set_id);
	}
	
	/// <summary>
	/// The id is the set's position in the row × 10 + the icon number. For example, the third set
	/// in the row (position 2) and icon named 4 give 24. If the current set is not in the map,
	/// nothing is sent.
	/// </summary>
	private void onClickStickerIcon(FENRARIXButton button)
	{

		// setPosition is the selected set's position in the map's enumeration, and it forms the tens
		// part of the id.
		int setPosition = 0;

		foreach( GameObject menuSticker in m_buttonMenuSticker.Keys)
		{

			if(m_buttonMenuSticker[menuSticker] == m_currentStickerSet )
			{
				string stickerName = button.name;

				int stickerNumber = int.Parse(stickerName);

				int stickerID = setPosition*10+stickerNumber;

				GameState.GetInstance().SendSticker(stickerID);
				DummyAnalytic.UserUseSticker(m_textStickerName.text, stickerID.ToString());
				break;
			}
			
			setPosition++;
		}

	}
	
	private void onClickButtonClose(FENRARIXButton sender){
		FENRARIXPopUpController.GetInstance().close(this);
	}
	
	/// <summary>
	/// The left button moves the row right by one button width, revealing earlier sets; the target
	/// is taken from where the container is now, so repeated presses add up.
	/// </summary>
	private void onClickButtonLeft(FENRARIXButton sender)
	{	
		m_animateMenu = Animate.Right;
		
		targetPosition = new Vector3(m_containerMenu.transform.position.x + menuWidth, m_containerMenu.transform.position.y, m_containerMenu.transform.position.z);
	}
	
	private void onClickButtonRight(FENRARIXButton sender)
	{
		m_animateMenu = Animate.Left;
		
		targetPosition = new Vector3(m_containerMenu.transform.position.x - menuWidth, m_containerMenu.transform.position.y, m_containerMenu.transform.position.z);
	}
	
	void Update()
	{
		// With no sticker set in the shop list there is no row to slide.
		if( m_lastMenu != null )
		{
			slideMenu();
		}
	}
	
	/// <summary>
	/// Eases the container toward targetPosition by 3 × deltaTime of the remaining distance each
	/// frame. Leftward motion only runs while the last button is still right of m_endOffSet, and
	/// rightward motion only while the first button is left of m_startOffSet, so the row stops at
	/// its ends.
	/// </summary>
	private void slideMenu()
	{
		if(m_animateMenu == Animate.Left)
		{
			if( m_lastMenu.transform.position.x > m_endOffSet)
			{
				m_containerMenu.transform.position = Vector3.Lerp( m_containerMenu.transform.position, targetPosition,3f*Time.deltaTime );
			}
		}
		
		
		if(m_animateMenu == Animate.Right)
		{
			if( m_firstMenu.transform.position.x < m_startOffSet)
			{
				m_containerMenu.transform.position = Vector3.Lerp( m_containerMenu.transform.position, targetPosition,3f*Time.deltaTime );
			}
		}
		
		hideMenu();
	}
	
	/// <summary>
	/// Set buttons more than one width outside the range from m_startOffSet to m_endOffSet are
	/// deactivated and shown again once back inside.
	/// </summary>
	private void hideMenu()
	{
		foreach(GameObject stickerMenu in m_buttonMenuSticker.Keys)
		{
			if( stickerMenu.transform.position.x < m_startOffSet-menuWidth || stickerMenu.transform.position.x > m_endOffSet + menuWidth)
			{
				stickerMenu.SetActive(false);
			}
			else
			{
				stickerMenu.SetActive(true);
			}
		}
		
		// The frame's margin works out to 55 − 64 = −9, so it hides once it is more than 9 units
		// outside the range.
		if( m_bgStickerSelect.transform.position.x < m_startOffSet+55f-menuWidth || m_bgStickerSelect.transform.position.x > m_endOffSet-55f + menuWidth)
		{
			m_bgStickerSelect.SetActive(false);
		}
		else
		{
			// The frame is only re-shown when the player owns a set, which keeps it hidden in the
			// no-sticker state.
			if(isHasSticker)
			{
				m_bgStickerSelect.SetActive(true);	
			}
		}
	}
}
