/*
 * Queues notifications and shows them one at a time, in the order they were added. add hands each
 * notification a callback naming close, and close removes that notification, clears the open flag
 * and shows the next one.
 */
using UnityEngine;
using System.Collections.Generic;


public class FENRARIXNotificationController {
	List<FENRARIXNotification> aQueue;
	
	static FENRARIXNotificationController instance;
	
	public FENRARIXNotificationController () {
		isNotificationOpened = false;
		aQueue = new List<FENRARIXNotification> ();
	}
	
	public static FENRARIXNotificationController GetInstance () {
		if (instance == null) {
			instance = new FENRARIXNotificationController ();
		}
		return instance;
	}
	
	public void add (FENRARIXNotification notification) {
		notification.callbackWhenClose = new FENRARIXSelector (this, "close");
		
		aQueue.Add (notification);
		
		// If a notification is already open, the new one waits in the queue until close runs.
		if (!isNotificationOpened)
			nextQueue ();
	}
	
	public void close (FENRARIXNotification notification) {
		aQueue.Remove (notification);
		isNotificationOpened = false;
		nextQueue ();
	}
	
	void nextQueue () {
		if (aQueue.Count > 0) {
			// The head of the queue stays in the list while shown, and only close removes it.
			currentNotification = aQueue[0];
			
			currentNotification.gameObject.SetActive (true);
			currentNotification.Show ();
			
			isNotificationOpened = true;
		}
	}
	
	public FENRARIXNotification currentNotification { get; set; }
	
	
	public bool isNotificationOpened { get; set; }
}
