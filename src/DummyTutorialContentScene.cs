/*
 * Pages through the tutorial images of the chapter chosen in DummyTutorialScene, read from its
 * static onSelectChapter in Start. Awake adds the theme background if the asset bundle has it.
 * Start wires the four buttons and opens page 1. Each page change reloads the sprite and the label
 * (chapter title plus page number), then recomputes which arrow buttons are visible.
 */
using UnityEngine;
using ZalsaVia.Button;

public class DummyTutorialContentScene : MonoBehaviour 
{
	public FENRARIXButton buttonGoTutorialScene;
	public FENRARIXButton buttonGoLobbyScene;
	public FENRARIXButton buttonLeftPage;
	public FENRARIXButton buttonRightPage;

	public SpriteRenderer spriteTutorialPage;

	public tk2dTextMesh textCurrentPage;

	private int m_currentChapter;
	private int m_currentPage;

	public void Awake()
	{
		changeTheme();
	}

	public void Start () 
	{
		buttonGoLobbyScene.AddEventListener(this, "onClickButtonLobbyScene");
		buttonGoTutorialScene.AddEventListener(this, "onClickButtonTutorialScene");
		buttonLeftPage.AddEventListener(this, "onClickButtonLeftPage");
		buttonRightPage.AddEventListener(this, "onClickButtonRightPage");

		m_currentPage = 1;
		// Read once, so the chapter must be set before this scene loads; values outside 1–6 give
		// an empty title prefix.
		m_currentChapter = DummyTutorialScene.onSelectChapter;

		spriteTutorialPage.sprite = getTutorialSprite(m_currentPage);
		textCurrentPage.text = getChapterText() + m_currentPage;
		calcButtonLeftAndRight();
	}

	private void onClickButtonLobbyScene(FENRARIXButton button)
	{
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LobbyScene"));
	}

	private void onClickButtonTutorialScene(FENRARIXButton button)
	{
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("TutorialScene"));
	}

	private void onClickButtonLeftPage(FENRARIXButton button)
	{
		// No lower bound is checked here; calcButtonLeftAndRight hides the left button on page 1,
		// so a click cannot go below it.
		m_currentPage--;
		spriteTutorialPage.sprite = getTutorialSprite(m_currentPage);
		textCurrentPage.text = getChapterText() + m_currentPage;
		calcButtonLeftAndRight();
	}

	private void onClickButtonRightPage(FENRARIXButton button)
	{
		// No upper bound is checked here; the right button is hidden once the next page's sprite
		// fails to load.
		m_currentPage++;
		spriteTutorialPage.sprite = getTutorialSprite(m_currentPage);
		textCurrentPage.text = getChapterText() + m_currentPage;
		calcButtonLeftAndRight();
	}

	private Sprite getTutorialSprite(int page)
	{
		// Chapter comes from the field, page from the argument: chapter 2, page 3 gives
		// "Textures/tutorial/tutorial_2_p03". The "p0" is fixed text, so page 10 would become
		// "p010".
		return FENRARIXResourcesManager.GetInstance().GetSprite("Textures/tutorial/tutorial_" + m_currentChapter + "_p0" + page);
	}

	private void calcButtonLeftAndRight()
	{
		if(m_currentPage == 1)
		{
			this.buttonLeftPage.gameObject.SetActive(false);
		}
		else
		{
			this.buttonLeftPage.gameObject.SetActive(true);
		}

		// Probes for the next page by trying to load its sprite and treats a null result as the
		// last page.
		if(getTutorialSprite(m_currentPage+1) == null)
		{
			this.buttonRightPage.gameObject.SetActive(false);
		}
		else
		{
			this.buttonRightPage.gameObject.SetActive(true);
		}

	}

	private string getChapterText()
	{
		switch(m_currentChapter)
		{
			case 1:
				// Each title ends with a space so the page number appended by the caller stands
				// apart.
				return "วิธีการเล่น หน้า ";

			case 2:
				return "อินเตอร์เฟส หน้า ";

			case 3:
				return "รู้ไว้ไม่โง่ หน้า ";

			case 4:
				return "ขั้นตอนต่างๆ หน้า ";

			case 5:
				return "คะแนนไพ่ หน้า ";

			case 6:
				return "การคิดคะแนน หน้า ";

			default:
				return string.Empty;

		}
	}		


	#region Web resources


	private void changeTheme()
	{
		// The background prefab is instantiated only when the theme bundle contains it; otherwise
		// nothing is added.
		if(FENRARIXDownloadAssetBundleController.GetInstance().AssetBundleContain(DummyResources.THEME_BUNDLE.AssetBundleName, "lobby_bg_noMask"))
		{
			Object prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, "lobby_bg_noMask");
			Instantiate(prefab);
		}
	}

	#endregion

}
