// Stands in for the analytics plug-in (TrackerController): prints each event as category,
// action and label. No analytics service is reached.
using UnityEngine;

public class TrackerController
{
    private static TrackerController s_instance;

    public static TrackerController Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new TrackerController();
            return s_instance;
        }
    }

    public void sendEvent(string category, string action, string label)
    {
        Debug.Log("[Tracker] " + category + " | " + action + " | " + label);
    }
}
