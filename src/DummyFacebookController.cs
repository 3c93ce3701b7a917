/*
 * Starts a share through the shared Facebook controller. When the share completes, it logs the
 * stored share values, sends a GET to the server's share-action script and then calls the caller's
 * selector with null. The shareGenKey, shareFBUID and shareID properties are read only when the
 * share completes, so they must be set before that.
 */
using UnityEngine;

public class DummyFacebookController
{
	private FENRARIXSelector selector;
	
	private const string PHP_FILE_CLAIMSHARE = "index.php?claimshare=true";
	private const string PHP_FILE_SHAREACTION = "php/shareaction.php";
	
	public string shareGenKey { get; set; }
	public int shareID { get; set; }
	public string shareFBUID { get; set; }

	public void dummyShareWithParameter(string name, string caption, string description, string linkUrl, string picUrl, string actionName, FENRARIXSelector selector)
	{
		// Kept so the caller is called back after the tracking request is sent, not when the share
		// itself finishes.
		this.selector = selector;
		FENRARIXFacebookController.GetInstance().shareWithParameter(name ,caption, description, linkUrl, picUrl, actionName, new FENRARIXSelector( this, "onDummyShareComplete" ) );
	}
		
	private void onDummyShareComplete()
	{
		saveShareActionToShareTrackingDB (shareGenKey, shareFBUID, shareID);
	}
	
	private void saveShareActionToShareTrackingDB(string shareGenKey, string shareFBUID, int shareID)
	{
		Debug.Log ("DummyFacebook saveShareActionToShareTrackingDB()");
		
		Debug.Log("  shareGenKey = " + shareGenKey);
		Debug.Log("  shareFBUID = " + shareFBUID);
		Debug.Log("  shareID = " + shareID);
		
		string url = Game.SERVER_URL + PHP_FILE_SHAREACTION;
		
		// Values are added as given, so shareID 5 ends the query with "&ShareID=5".
		url = url
				+ "?ShareGenerateKey="	+ shareGenKey
				+ "&ShareFBUID="		+ shareFBUID
				+ "&ShareID="			+ shareID;
		
    	DGTURLRequest.GetInstance().GET(url);
		
		// No caller callback is made when the share was started with a null selector.
		if( selector != null )
			selector.performSelector( null );
	}
}
