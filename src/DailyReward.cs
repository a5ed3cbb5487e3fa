/*
 * Runs a seven-day login reward screen backed by PlayerPrefs. On enable it builds one RewardSprite
 * per day and gets today's date from test settings or a remote time request. It then hides itself
 * or marks the claimable day, based on the stored claim count and the stored date of the last
 * claim. Claiming adds that day's bonus to total_xp, stores the date, increments the count and
 * hides the screen.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour
{
    public static string GA_SceneName = "DailyReward";
    public bool enableTestMode;

    private DateTime dateTimeGlobal;
    private DateTime dateTimeLocal_LastRewardTime;
    /// <summary>
    /// Bonus by zero-based day index: claiming the third day (index 2) adds 500 XP.
    /// </summary>
    private int[] dayBonusValue = new int[] {
        100,
        300,
        500,
        700,
        900,
        1100,
        1300
    };

    public Sprite[] day1Sprites;
    public Sprite[] day2Sprites;
    public Sprite[] day3Sprites;
    public Sprite[] day4Sprites;
    public Sprite[] day5Sprites;
    public Sprite[] day6Sprites;
    public Sprite[] day7Sprites;
    [Space(20)]
    public Image[] img_days;

    private RewardSprite[] rewardSprites = new RewardSprite[7];

    public int testingDate = 1;

    public void claimReward(TaggingInfo info)
    {
        Image image = info.image;
        int zbIndex = info.zbIndex;
        // Only an image currently showing its day's claim sprite passes, so waiting and
        // already-claimed days ignore clicks.
        if (((zbIndex >= 0) && (zbIndex < 7)) && (image.overrideSprite == this.rewardSprites[zbIndex].sprite(RewardSprite.DaySpriteType.claim)))
        {
            this.updateBonusXp(this.dayBonusValue[zbIndex]);
            this.SaveGlobalDate();
            // reward_daycount is the number of claims so far and doubles as the index of the next
            // day to claim.
            PlayerPrefs.SetInt("reward_daycount", PlayerPrefs.GetInt("reward_daycount", 0) + 1);
            PlayerPrefs.Save();
            base.gameObject.SetActive(false);
        }
    }

    public bool isInternetConnected()
    {
        UnityEngine.NetworkReachability internetReachability = UnityEngine.Application.internetReachability;
        return (internetReachability == UnityEngine.NetworkReachability.ReachableViaCarrierDataNetwork ||
                internetReachability == UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork);
    }

    private void OnEnable()
    {
        this.rewardSprites = new RewardSprite[] {
            new RewardSprite(this.day1Sprites),
            new RewardSprite(this.day2Sprites),
            new RewardSprite(this.day3Sprites),
            new RewardSprite(this.day4Sprites),
            new RewardSprite(this.day5Sprites),
            new RewardSprite(this.day6Sprites),
            new RewardSprite(this.day7Sprites)
        };
        for (int i = 0; i < 7; i++)
        {
            // Every day is reset to waiting first, because the branches below may hide the screen
            // before any other sprite is set.
            this.img_days[i].overrideSprite = this.rewardSprites[i].sprite(RewardSprite.DaySpriteType.waiting);
        }
        this.dateTimeLocal_LastRewardTime = DateTime.Now;
        if (this.enableTestMode)
        {
            // Test mode uses testingDate as the day of a fixed month, so it must be a valid day
            // number.
            this.dateTimeGlobal = new DateTime(2016, 4, this.testingDate);
        }
        else if (this.isInternetConnected())
        {
            this.dateTimeGlobal = GetNistTime();
        }
        else
        {
            // With test mode off and no network, the screen hides at once and no date is read.
            base.gameObject.SetActive(false);
            return;
        }
        int dayCount = PlayerPrefs.GetInt("reward_daycount", 0);
        // After seven claims (a count of 7 or more) the cycle is finished and the screen stays
        // hidden.
        if (dayCount > 6)
        {
            base.gameObject.SetActive(false);
        }
        else if (dayCount == 0)
        {
            this.PopulateSpritesAccordingToDayCount(dayCount);
        }
        else
        {
            // The last claim date is rebuilt from the three parts written by SaveGlobalDate.
            this.dateTimeLocal_LastRewardTime =
                new DateTime(PlayerPrefs.GetInt("reward_year"), PlayerPrefs.GetInt("reward_month"), PlayerPrefs.GetInt("reward_day"));
            DateDifference difference = new DateDifference(this.dateTimeLocal_LastRewardTime, this.dateTimeGlobal);
            // Less than one day since the last claim hides the screen; otherwise, with a count of
            // 2 for example, days 0 and 1 show as claimed and day 2 becomes claimable.
            if (difference.Days < 1)
            {
                base.gameObject.SetActive(false);
            }
            else
            {
                this.PopulateSpritesAccordingToDayCount(dayCount);
            }
        }
    }

    private void PopulateSpritesAccordingToDayCount(int dayIndex)
    {
        // Days up to and including dayIndex are set to claimed and later days to waiting, then
        // dayIndex is switched to claim; dayIndex must be below 7 or the image and sprite arrays
        // are overrun.
        for (int i = 0; i <= dayIndex; i++)
        {
            this.img_days[i].overrideSprite = this.rewardSprites[i].sprite(RewardSprite.DaySpriteType.claimed);
        }
        for (int j = dayIndex + 1; j < 7; j++)
        {
            this.img_days[j].overrideSprite = this.rewardSprites[j].sprite(RewardSprite.DaySpriteType.waiting);
        }
        this.img_days[dayIndex].overrideSprite = this.rewardSprites[dayIndex].sprite(RewardSprite.DaySpriteType.claim);
    }

    public void ResetReward()
    {
        PlayerPrefs.SetInt("reward_daycount", 0);
        this.SaveGlobalDate();
    }

    public void SaveGlobalDate()
    {
        PlayerPrefs.SetInt("reward_day", this.dateTimeGlobal.Date.Day);
        PlayerPrefs.SetInt("reward_month", this.dateTimeGlobal.Date.Month);
        PlayerPrefs.SetInt("reward_year", this.dateTimeGlobal.Date.Year);
    }

    public static DateTime GetNistTime()
    {
        // Stays DateTime.MinValue if the request throws, returns a status other than OK, or the
        // timestamp fails to parse.
        System.DateTime dateTime = System.DateTime.MinValue;
        System.Net.HttpWebRequest req = (HttpWebRequest)System.Net.WebRequest.Create("http://nist.time.gov/actualtime.cgi?lzbc=siqm9b");
        req.Method = "GET";
        req.Accept = "text/html, application/xhtml+xml, */*";
        req.UserAgent = "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.1; Trident/6.0)";
        req.ContentType = "application/x-www-form-urlencoded";
        req.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
        try
        {
            System.Net.HttpWebResponse res = (System.Net.HttpWebResponse)req.GetResponse();
            if (res.StatusCode == System.Net.HttpStatusCode.OK)
            {
                System.IO.StreamReader stream = new System.IO.StreamReader(res.GetResponseStream());
                string html = stream.ReadToEnd();
                System.Text.RegularExpressions.Match timeMatch = System.Text.RegularExpressions.Regex.Match(html, @"(?<=\btime="")[^""]*");
                // The captured integer is divided by 1000 before being added as milliseconds to
                // the Unix epoch, so it is read in thousandths of a millisecond; the result is
                // then converted to local time.
                double milliseconds = System.Convert.ToInt64(timeMatch.Value) / 1000.0;
                dateTime = new DateTime(1970, 1, 1).AddMilliseconds(milliseconds).ToLocalTime();
            }
        }
        catch (Exception)
        {

        }
        return dateTime;

    }

    public void updateBonusXp(int xpVal)
    {
        PlayerPrefs.SetInt("total_xp", PlayerPrefs.GetInt("total_xp", 0) + xpVal);
        PlayerPrefs.Save();
    }

    private void Update()
    {
    }

    public class RewardSprite
    {
        public Sprite[] daySprites;

        public RewardSprite(Sprite[] sprites)
        {
            this.daySprites = sprites;
        }

        /// <summary>
        /// Each day's sprite array is indexed 0 for claim, 1 for claimed and 2 for waiting, so it
        /// needs at least three entries; an unmatched type falls back to the claim sprite.
        /// </summary>
        public Sprite sprite(DaySpriteType type)
        {
            switch (type)
            {
                case DaySpriteType.claim:
                    return this.daySprites[0];

                case DaySpriteType.claimed:
                    return this.daySprites[1];

                case DaySpriteType.waiting:
                    return this.daySprites[2];
            }
            return this.daySprites[0];
        }

        public enum DaySpriteType
        {
            claim,
            claimed,
            waiting
        }
    }
}
