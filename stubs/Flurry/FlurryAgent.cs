// Stand-in for the Flurry analytics SDK (FlurryAgent): sends nothing; each event is printed.
using UnityEngine;

public class FlurryAgent
{
    static FlurryAgent instance;

    public static FlurryAgent Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FlurryAgent();
            }
            return instance;
        }
    }

    public void logEvent(string eventName)
    {
        Debug.Log("FlurryAgent: logEvent(" + eventName + ")");
    }
}
