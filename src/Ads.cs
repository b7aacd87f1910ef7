/*
 * Runs a rewarded video ad. Awake initializes the ads SDK, stores the singleton and subscribes the
 * handlers on the shared RewardBasedVideoAd instance, and the button either plays a loaded ad or
 * requests one. A reward grants gold and gems scaled by the number of unlocked races and stores a
 * cooldown end three hours ahead in PlayerPrefs as Unix seconds. UpdateTime runs on Start, on
 * OnEnable, every 600 frames and after a reward; it shows the unavailable overlay with the
 * remaining time until that moment passes. Closing an ad requests the next one.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class Ads : MonoBehaviour {

    public GameObject AdVideoButton;
    public static Ads instance;

    public Text timeText;
    public GameObject unavailable;

    /// <summary>
    /// Shared SDK object assigned in InitRewardVideo; it stays null until Awake runs, which is why
    /// UpdateTime checks it.
    /// </summary>
    private RewardBasedVideoAd AD_Video;


    /// <summary>
    /// Shows the ad if one is loaded; otherwise it only starts a load, so the player must press
    /// again after it arrives.
    /// </summary>
    public void AD_VIDEO_BUTTON()
    {
        if (AD_Video.IsLoaded())
            AD_Video.Show();
        else
            RequestVideoAd();
    }

    private void RequestVideoAd()
    {
        // Skipping the load while an ad is ready avoids replacing one that can already be shown.
        if (!AD_Video.IsLoaded())
        {
			string adUnitId = "ca-app-pub-0000000000000000/0000000000";

			AdRequest request = new AdRequest.Builder().Build();
            AD_Video.LoadAd(request, adUnitId);
        }
    }

    private void InitRewardVideo()
    {
        AD_Video = RewardBasedVideoAd.Instance;
        AD_Video.OnAdLoaded += HandleRewardBasedVideoLoaded;
        AD_Video.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        AD_Video.OnAdOpening += HandleRewardBasedVideoOpened;
        AD_Video.OnAdStarted += HandleRewardBasedVideoStarted;
        AD_Video.OnAdRewarded += HandleRewardBasedVideoRewarded;
        AD_Video.OnAdClosed += HandleRewardBasedVideoClosed;
        AD_Video.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        AdVideoButton.SetActive(true);
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // No retry happens here; the next UpdateTime call requests a load again.
        AdVideoButton.SetActive(false);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // Requests a replacement right after closing so the next ad can load during the cooldown.
        RequestVideoAd();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        // Seconds since the Unix epoch, cast to int to fit PlayerPrefs.SetInt.
        int cur_time = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;

        // Cooldown ends 10800 seconds (three hours) from now.
        PlayerPrefs.SetInt("AdVideoCooldown", cur_time + 3 * 3600);

        // Each unlocked race counts once; e.g. three races give 9 gems and 120 gold, and none
        // gives zero of both.
        int raceCount = 0;
        if (PlayerPrefs.GetInt("MarshUnlocked") > 0)
            raceCount++;
        if (PlayerPrefs.GetInt("MagmaUnlocked") > 0)
            raceCount++;
        if (PlayerPrefs.GetInt("UndeadUnlocked") > 0)
            raceCount++;
        if (PlayerPrefs.GetInt("GiantsUnlocked") > 0)
            raceCount++;
        if (PlayerPrefs.GetInt("MechUnlocked") > 0)
            raceCount++;

        RewardDialog.instance.Display(3 * raceCount, 40 * raceCount);
        Currency.instance.ChangeGold(40 * raceCount);
        Currency.instance.ChangeGems(3 * raceCount);

        UpdateTime();
    }

    private void Update()
    {
        // Refreshes about every 600 frames, roughly ten seconds at 60 fps, instead of every frame.
        if (Time.frameCount % 600 == 0)
        {
            UpdateTime();
        }
    }

    void Start()
    {
        UpdateTime();
    }

    void OnEnable()
    {
        UpdateTime();
    }

    void UpdateTime()
    {
        if (AD_Video == null)
        {
            return;
        }

        // Also retries the load whenever no ad is ready.
        if (AD_Video.IsLoaded())
            AdVideoButton.SetActive(true);
        else
            RequestVideoAd();

        DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        int cur_time = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;

        // A missing key reads as 0, which is always in the past, so on a first run the ad shows as
        // available.
        int cooldownEnd = PlayerPrefs.GetInt("AdVideoCooldown");

        if (cur_time < cooldownEnd)
        {
            unavailable.SetActive(true);
            int diff = cooldownEnd - cur_time;

            int hours = diff / 3600;
            diff -= hours * 3600;
            // Minutes are rounded up and clamped to 1..59; e.g. 3725 seconds left gives 1 hour,
            // then 125 s gives 2+1 = 3, shown as "1h 3m".
            int minutes = Mathf.Clamp((diff / 60) + 1, 1, 59);

            timeText.text = string.Empty;
            if (hours > 0)
                timeText.text = hours + "h ";

            timeText.text += minutes + "m";

        }
        else
        {
            unavailable.SetActive(false);
        }
    }

    void OnDestroy()
    {
        // The SDK object is a shared singleton, so handlers left attached would keep firing on
        // this destroyed component.
        AD_Video.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        AD_Video.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        AD_Video.OnAdOpening -= HandleRewardBasedVideoOpened;
        AD_Video.OnAdStarted -= HandleRewardBasedVideoStarted;
        AD_Video.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        AD_Video.OnAdClosed -= HandleRewardBasedVideoClosed;
        AD_Video.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
    }

    void Awake()
    {
        // Initialization runs before InitRewardVideo uses the video singleton.
        MobileAds.Initialize("ca-app-pub-0000000000000000~0000000000");

        instance = this;
        InitRewardVideo();
    }
}
