/*
 * Profile picture choice. All instances share one static selected index, and a click stores the
 * clicked instance's own index there. Each frame, every instance shows its selection icon only
 * when the shared index matches its own.
 */
using UnityEngine;
using ZalsaVia.Button;

public class DummyProfilePicSelect : MonoBehaviour {

	[SerializeField]
	GameObject m_seletedProfileIcon;
	[SerializeField]
	FENRARIXButton m_profilePicButton;
	[SerializeField]
	int m_index;

	/// <summary>
	/// Shared by all instances, so selecting one picture deselects the others on their next Update.
	/// </summary>
	public static int ProfilePicSelectedIndex;
	// Use this for initialization
	void Start () {
		isProfileSelected = false;
		m_profilePicButton.AddEventListener(this, "onClickSelectedProfilePic");   
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log("ProfilePicSelectedIndex : "+ProfilePicSelectedIndex);
		if(m_index == ProfilePicSelectedIndex)
		{
			if(!isProfileSelected)
			{
				isProfileSelected = true;
			}
		}
		else
		{
			if(isProfileSelected)
			{
				isProfileSelected = false;
			}
		}
	}

	
	/// <summary>
	/// Backed directly by the selection icon's active state rather than by a separate field.
	/// </summary>
	public bool isProfileSelected
	{
		get
		{
			return m_seletedProfileIcon.activeSelf;
		}
		set
		{
			m_seletedProfileIcon.SetActive(value);
		}
	}
	
	public void onClickSelectedProfilePic(FENRARIXButton sender)
	{   
		Debug.Log("onClickSelectedProfilePic : "+ m_index);
		ProfilePicSelectedIndex = m_index;
	}
}
