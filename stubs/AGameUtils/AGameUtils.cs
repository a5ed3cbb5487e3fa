// Stand-in for the AGameUtils services helper (analytics, rate-us link, feedback mail): does
// nothing outside; each call prints what was asked.
using UnityEngine;

public class AGameUtils
{
    public static void initAnalytics()
    {
        Debug.Log("AGameUtils: initAnalytics()");
    }

    public static void closeAnalytics()
    {
        Debug.Log("AGameUtils: closeAnalytics()");
    }

    public static void rateUsLink()
    {
        Debug.Log("AGameUtils: rateUsLink()");
    }

    public static void SendFeedbackMail()
    {
        Debug.Log("AGameUtils: SendFeedbackMail()");
    }
}
