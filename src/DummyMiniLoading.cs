using UnityEngine;

using ZalsaVia.animate;
using ZalsaVia.PopUp;

public class DummyMiniLoading : MonoBehaviour
{
	GameObject miniloadingAnimationObject;

	FENRARIXPopUp popup;

	public static DummyMiniLoading m_singleton;
	
	/// <summary>
	/// Lazily creates one persistent instance that survives scene loads.
	/// </summary>
	public static DummyMiniLoading GetInstance()
	{
		if(m_singleton == null)
		{	
			GameObject gameObject = new GameObject("DummyMiniLoading");		
			m_singleton = gameObject.AddComponent<DummyMiniLoading>();
			
			Object.DontDestroyOnLoad(gameObject);
		}
		
		return m_singleton;
	}
	
	public void show()
	{

		Vector3 position = new Vector3(0, 0, 0);

		// Each show plays a new animation in place of the one still up, so hide leaves none behind.
		// Calling hide before any show leaves popup null.
		if(popup != null)
		{
			popup.DestoryGameObject();
		}
		miniloadingAnimationObject = FENRARIXAnimateController.GetInstance().playAnimator("Prefabs/Animations/mini_loading");
		
		miniloadingAnimationObject.transform.localPosition = position;
		
		popup = miniloadingAnimationObject.GetComponent<FENRARIXPopUp>();
		popup.autoHide = false;

		popup.gameObject.SetActive(true);
		
		popup.StartCoroutine( popup.Show());
	}
	
	public void hide()
	{	
		popup.DestoryGameObject();
	}
}
