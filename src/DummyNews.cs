using UnityEngine;
using ZalsaVia.Button;

/// <summary>
/// Dummy news.
/// </summary>
public class DummyNews : MonoBehaviour {
    /// <summary>
    /// The type of the news.
    /// </summary>
    public NewsType newsType;

    /// <summary>
    /// The default name of the scene or web URL.
    /// </summary>
    public string defaultSceneNameOrWebURL;
    /// <summary>
    /// The iO s name of the scene or web URL.
    /// </summary>
    public string iOSSceneNameOrWebURL;
    /// <summary>
    /// The android name of the scene or web URL.
    /// </summary>
    public string androidSceneNameOrWebURL;
    /// <summary>
    /// The news button.
    /// </summary>
    public FENRARIXButton newsButton;

    /// <summary>
    /// The call back.
    /// </summary>
    public FENRARIXSelector callBackWhenClickNews;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    public void Awake() {
        // The button is optional, and without it clicks never reach the callback.
        if (newsButton != null)
            newsButton.AddEventListener(this, "onClickNews");

        // The callback is cleared in Awake, so setCallBackWhenClickNews must be called after this
        // object has woken.
        this.callBackWhenClickNews = null;
    }

    /// <summary>
    /// Gets the name of the scene or web URL.
    /// </summary>
    /// <value>The name of the scene or web URL.</value>
    public string sceneNameOrWebURL {
        get {
            // A non-empty default value wins on every platform; only an empty default falls back
            // to the per-platform value, and any platform other than iOS gets the Android one.
            if (defaultSceneNameOrWebURL.Equals(string.Empty)) {
                if (Game.OS_TYPE == OSType.IOS) {
                    return iOSSceneNameOrWebURL;
                }
                else {
                    return androidSceneNameOrWebURL;
                }
            }
            else {
                return defaultSceneNameOrWebURL;
            }
        }
    }

    /// <summary>
    /// Sets the call back when click news.
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="func">Func.</param>
    public void setCallBackWhenClickNews(object target, string func) {
        this.callBackWhenClickNews = new FENRARIXSelector(target, func);
    }

    /// <summary> 
    /// Ons the click news. 
    /// </summary> 
    /// <param name="button">Button.</param> 
    private void onClickNews(FENRARIXButton button) {
        // Clicks do nothing until a callback is set; the callback receives this news object.
        if (this.callBackWhenClickNews != null)
            this.callBackWhenClickNews.performSelector(this);
    }
}
