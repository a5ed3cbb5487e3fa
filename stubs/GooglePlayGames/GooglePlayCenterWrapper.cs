// Stand-in for the Google Play Games wrapper (GooglePlayCenterWrapper): no sign-in; unlocking an
// achievement prints what was asked.
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayCenterWrapper
{
    /// <summary>
    /// The ids of the game's ten achievements, one for each rank (level 1 to 10).
    /// </summary>
    public static List<string> achievementList = new List<string>
    {
        "achievement_1", "achievement_2", "achievement_3", "achievement_4", "achievement_5",
        "achievement_6", "achievement_7", "achievement_8", "achievement_9", "achievement_10"
    };

    public static void unlockAchievement(string achievementId)
    {
        Debug.Log("GooglePlayCenterWrapper: unlockAchievement(" + achievementId + ")");
    }
}
