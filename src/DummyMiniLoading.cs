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

		Vector3 myVector3  = new Vector3(0, 0, 0);

		// Each show plays a new animation, and hide destroys only the most recent one. Calling
		// hide before any show leaves popup null.
		miniloadingAnimationObject = FENRARIXAnimateController.GetInstance().playAnimator("Prefabs/Animations/mini_loading");
		
		miniloadingAnimationObject.transform.localPosition = myVector3;
		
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
