/*
 * Shows a notice with a single OK button. Awake registers its handler, which returns the game to
 * LoginScene.
 */
using UnityEngine;
using ZalsaVia;
using ZalsaVia.Button;


public class DummyLoginServerBusyScene : MonoBehaviour {
    
	
	public FENRARIXButton buttonOk;

	private void Start () {
		
	}
	
	private void Awake () {
		buttonOk.AddEventListener(this, "onButtonOkClick");
	}
	
	void Update () {
	
	}
	
	private void onButtonOkClick(FENRARIXButton button){
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LoginScene"));
	}
}
