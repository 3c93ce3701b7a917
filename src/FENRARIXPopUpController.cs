/*
 * Keeps a queue of popups and shows them one at a time. Adding a popup shows it at once only when
 * none is open, and closing one destroys it, drops the current popup from the queue and shows the
 * next. A lazily created shared instance holds this state, and showing any popup also destroys the
 * main popup if one is set.
 */
using System.Collections.Generic;
using System;
using ZalsaVia.PopUp;

public class FENRARIXPopUpController
{
	/// <summary>
	/// Popups in arrival order; index 0 is the one shown next.
	/// </summary>
	List<FENRARIXPopUp> aQueue;


	public FENRARIXPopUp currentPopup { get; set; }
	public bool isPopupOpened { get; set; }
	public FENRARIXPopUp mainPopup { get; set; }

	static FENRARIXPopUpController instance;

	/// <summary>
	/// Creates the instance on first call, with no locking.
	/// </summary>
	public static FENRARIXPopUpController GetInstance()
    {
        if (instance == null)
        {
            instance = new FENRARIXPopUpController();
        }
        return instance;

    }

	#region PopupeController

	public FENRARIXPopUpController ()
	{
		isPopupOpened = false;
        aQueue = new List<FENRARIXPopUp>();
	}

	/// Adds the popup to queue.
	public void add(FENRARIXPopUp popup)
	{
		aQueue.Add (popup);

		// While a popup is open, new ones only wait in the queue.
		if (isPopupOpened == false) {
			nextQueue();
		}
    }

	/// Closes the popup and clean the Popup (popup.DestroyGameObject())
	public void close(FENRARIXPopUp popup)
	{   
		aQueue.Remove(currentPopup);
		popup.DestoryGameObject ();

		// The flag is cleared before nextQueue so the next popup can show; with an empty queue it
		// stays false.
		isPopupOpened = false;
		nextQueue ();
	}

    /// Closes all popups
    public void closeAll() {
        foreach(FENRARIXPopUp popup in aQueue) {
            popup.DestoryGameObject();
        }
        aQueue.Clear();
        isPopupOpened = false;
    }

	private void nextQueue()
	{
		if (aQueue.Count > 0) {
			// The shown popup stays at index 0 until close removes it.
			FENRARIXPopUp popup = aQueue[0];
			popup.gameObject.SetActive(true);
			popup.StartCoroutine (popup.Show());
			currentPopup = popup;

			isPopupOpened = true;
            checkMainDialogOpen();
		}
        UnityEngine.Debug.Log("----------------------FENRARIXPopupController  popup.length: " + aQueue.Count);

	}

    private void checkMainDialogOpen() {
        // Runs each time a queued popup is shown.
        if (mainPopup != null) {
	        mainPopup.DestoryGameObject();
        }
    }

    #endregion

}
