/*
 * Chapter menu for the tutorial. Six chapter buttons share one handler, which maps the clicked
 * button to a chapter number from 1 to 6. It stores that number in the static onSelectChapter and
 * then loads TutorialChapterScene, which reads it. Close returns to LobbyScene. Awake adds the
 * theme background the same way the content scene does.
 */
using UnityEngine;
using ZalsaVia.Button;

public class DummyTutorialScene : MonoBehaviour 
{
	/// <summary>
	/// Static so the choice survives the scene change; it stays 0 until a chapter is picked.
	/// </summary>
	public static int onSelectChapter;

	public FENRARIXButton buttonChapter1;
	public FENRARIXButton buttonChapter2;
	public FENRARIXButton buttonChapter3;
	public FENRARIXButton buttonChapter4;
	public FENRARIXButton buttonChapter5;
	public FENRARIXButton buttonChapter6;

	public FENRARIXButton buttonClose;

	public void Awake()
	{
		changeTheme();
	}

	public void Start () 
	{
		buttonChapter1.AddEventListener(this, "onClickButtonChapter");
		buttonChapter2.AddEventListener(this, "onClickButtonChapter");
		buttonChapter3.AddEventListener(this, "onClickButtonChapter");
		buttonChapter4.AddEventListener(this, "onClickButtonChapter");
		buttonChapter5.AddEventListener(this, "onClickButtonChapter");
		buttonChapter6.AddEventListener(this, "onClickButtonChapter");
		buttonClose.AddEventListener(this, "onClickButtonClose");
	}

	/// <summary>
	/// A button that matches none of the six leaves the previous chapter in place, but the scene
	/// still changes.
	/// </summary>
	private void onClickButtonChapter(FENRARIXButton button)
	{
		if(button == buttonChapter1)
		{
			onSelectChapter = 1;
		}
		else if(button == buttonChapter2)
		{
			onSelectChapter = 2;
		}
		else if(button == buttonChapter3)
		{
			onSelectChapter = 3;
		} 
		else if(button == buttonChapter4)
		{
			onSelectChapter = 4;
		}
		else if(button == buttonChapter5)
		{
			onSelectChapter = 5;
		}
		else if(button == buttonChapter6)
		{
			onSelectChapter = 6;
		}

		// The chapter is stored before the load starts, so the next scene's Start sees the new
		// value.
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("TutorialChapterScene"));
	}

	private void onClickButtonClose(FENRARIXButton button)
	{
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LobbyScene"));
	}

	#region Web resources


	private void changeTheme()
	{
		if(FENRARIXDownloadAssetBundleController.GetInstance().AssetBundleContain(DummyResources.THEME_BUNDLE.AssetBundleName, "lobby_bg_noMask"))
		{
			Object prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, "lobby_bg_noMask");
			Instantiate(prefab);
		}
	}

	#endregion
}
