/*
 * Wraps an announcement notification built from the Announce prefab at the given start position,
 * with the message set, a show time of 5 and survival across scene loads. The object is made
 * inactive so the caller decides when to show it.
 */
using UnityEngine;

public class DummyGMAnnounceNotification
{
	private string text;
	
	private Vector3 startPosition;
	
	private Vector3 endPosition;
	
	private FENRARIXNotification m_dgtnotification;
	
	public DummyGMAnnounceNotification( string text, Vector3 startPosition, Vector3 endPosition)
	{
		this.text = text;
		this.startPosition = startPosition;
		this.endPosition = endPosition;
		
		GameObject resource = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Announce/Announce");
		
		gameObject = MonoBehaviour.Instantiate(resource, startPosition, Quaternion.identity) as GameObject;
		
		gameObject.transform.position = startPosition;
		
		m_dgtnotification = gameObject.GetComponent<FENRARIXNotification>();
		
		m_dgtnotification.isDontDestroyOnLoad = true;
		
		m_dgtnotification.message = text;
		
		m_dgtnotification.showTime = 5;
		
		// Deactivated right after setup; nothing in this class activates it again.
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Holds the instantiated announcement object.
	/// </summary>
	public GameObject gameObject
	{
		get;
		set;
	}
	
	public FENRARIXNotification getFENRARIXNotification()
	{
		return m_dgtnotification;
	}
}
