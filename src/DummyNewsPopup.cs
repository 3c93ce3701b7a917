/*
 * News carousel popup. Awake loads every consecutively numbered news prefab from the news asset
 * bundle, and onShow wires the arrows and close button and shows the current page. The arrows step
 * through pages with wrap-around. Each page is instantiated as a child of the popup and the
 * previous one is destroyed. A click on a page either opens a web address, changes scene or does
 * nothing.
 */
using UnityEngine;
using ZalsaVia.PopUp;
using ZalsaVia.Button;
using System.Collections.Generic;

public class DummyNewsPopup : FENRARIXPopUp {
	public FENRARIXButton closeButton;
	public FENRARIXButtonActive leftButton;
	public FENRARIXButtonActive rightButton;
	
	private List<Object> dataNews;
	private GameObject currentNews;
	private int currentIndex;

	public override void Awake() {
		// load all news
		dataNews = new List<Object> ();
		currentIndex = 0;
		int i = 1;
		// Probes news_1, news_2 and so on, stopping at the first missing key, so a gap ends the
		// list. With news_1, news_2 and news_4 present, only two pages load.
		while (true) {
			string nameKey = "news_" + i;
			bool contain = FENRARIXDownloadAssetBundleController.GetInstance ().AssetBundleContain (DummyResources.NEWS_BUNDLE.AssetBundleName, nameKey);
			if (contain) {
				dataNews.Add (FENRARIXDownloadAssetBundleController.GetInstance ().Load (DummyResources.NEWS_BUNDLE.AssetBundleName, nameKey));
				i++;
			} else {
				break;
			}
		}
		base.Awake ();
		
		autoHide = false;
	}
	protected override void onShow () {
		initUI ();
		SeldeRioAnalytic.ShowNews ();
	}
	
	void initUI () {
		leftButton.AddEventListener (this, "moveLeftButton");
		rightButton.AddEventListener (this, "moveRightButton");
		closeButton.AddEventListener (this, "closePopup");
		setNewsWithIndex (currentIndex);

	}
	private void setNewsWithIndex (int index) {
		// Analytics gets a 1-based page number, so index 0 is reported as page 1.
		SeldeRioAnalytic.ChangeNewsPage (index + 1);
		currentIndex = index;
		if (currentNews != null) {
			// Destroying the old page first keeps a single news object under the popup.
			Destroy(currentNews);
		}
		currentNews = (GameObject)Instantiate (dataNews[currentIndex], new Vector3 (0, 0, 0), Quaternion.identity);
		currentNews.transform.parent = transform;
		GameObject news = currentNews.transform.FindChild ("news").gameObject;
		// The page prefab needs a child named news carrying DummyNews, which reports clicks back
		// to onClickNews.
		news.GetComponent<DummyNews> ().setCallBackWhenClickNews (this, "onClickNews");
	}
	private void onClickNews (DummyNews news) {
		switch (news.newsType) {
			case NewsType.OPENONWEB: {
				Application.OpenURL (news.sceneNameOrWebURL);
				break;
			}
			case NewsType.OPENONSCENE: {
				// The value is read as SceneName or SceneName,tabIndex. For ShopScene,2, tab index
				// 2 is stored on the scene controller before the scene change. The second part
				// must parse as an integer.
				string[] sceneNameToIndex = news.sceneNameOrWebURL.Split(',');
				if (sceneNameToIndex.Length > 1) {
					FENRARIXSceneController.Instance.moveToTabAtIndex = int.Parse(sceneNameToIndex[1]);
				}
				// An empty scene name changes no scene and leaves the popup open.
				if (!string.IsNullOrEmpty (sceneNameToIndex[0])) {
					StartCoroutine (FENRARIXSceneController.Instance.ChangeGameScene (sceneNameToIndex[0]));
					FENRARIXPopUpController.GetInstance ().close (this);
				}
				break;
			}
			case NewsType.NONE: {
				break;
			}
		}
	}

	private void moveLeftButton (FENRARIXButton button) {
		// Left from the first page wraps to the last and right from the last wraps to the first.
		// With three pages, left from 0 goes to 2 and right from 2 goes to 0.
		if (currentIndex > 0) {
			setNewsWithIndex (--currentIndex);
		} else {
			setNewsWithIndex (dataNews.Count - 1);
		}
	}
	private void moveRightButton (FENRARIXButton button) {
		if (currentIndex < dataNews.Count - 1) {
			setNewsWithIndex (++currentIndex);
		} else {
			setNewsWithIndex (0);
		}
	}
	private void closePopup (FENRARIXButton button) {
		SeldeRioAnalytic.CloseNews ();
		FENRARIXPopUpController.GetInstance ().close (this);
	}
}
