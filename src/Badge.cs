using UnityEngine;

/// <summary>
/// Base badge that toggles its own GameObject; repeated show or hide calls change nothing.
/// </summary>
public class Badge : MonoBehaviour {

	// Use this for initialization
	private void Start () {
		
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	public void show()
	{
		if(!this.gameObject.activeSelf){
			this.gameObject.SetActive(true);
		}
	}

	public void hide()
	{
		if(this.gameObject.activeSelf){
			this.gameObject.SetActive(false);
		}
	}
}
