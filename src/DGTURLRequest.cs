using UnityEngine;

/// <summary>
/// HTTP helper: starts a GET request for a URL and hands back the request, whose isDone, text and
/// texture the caller reads when it needs the answer. One shared instance.
/// </summary>
public class DGTURLRequest {

    private static DGTURLRequest instance;

    public static DGTURLRequest GetInstance(){
        if (instance == null)
            instance = new DGTURLRequest();
        return instance;
    }

    public WWW GET(string url){
        return new WWW(url);
    }
}
