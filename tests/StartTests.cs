/*
 * Tests for game start: each case starts the game through the GameTest helpers, then checks the
 * switches in Signals, the wallet in Model, the scene after taps, container scaling by screen
 * size, and analytics log lines. Time moves only through Scenes.Frames and side effects are read
 * from the captured log, so each step in a test depends on the ones before it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void GameStartsListeningWithTheServersSwitchesAndWallet()
    {
        // The event name given to Start is the one Heard looks up at the end, which lets the test
        // read back the screen-change data.
        Start("Menu_MoveToOtherScreen");
        Assert.True(Signals.gpv_android_box_open);
        Assert.False(Signals.gpv_ios_box_open);
        Assert.True(Signals.gpv_all_insert_open);
        Assert.Equal(5, Signals.gpv_all_insert_times);
        Assert.True(Signals.isCanShow_Level_InsertAd_android);
        Assert.True(Signals.isCanShow_box_InsertAd_android);
        Assert.Equal(3, Signals.Level_Insert_Controller_Times);
        Assert.Equal(2, Signals.Box_GiveUp_Controller_Times);
        // Before any wallet reply arrives, the balance is zero and the first-fetch flag is already
        // false.
        Assert.Equal(0, Model.myEat.wallet.balance);
        Assert.False(Model.isCanFirstGetMyEatInfo);
        // the start commands listen from here on: a later wallet reply opens the withdrawal screen
        Dispatcher.Dispatch("UIController_Send_BallGetMyEat");
        Assert.Equal(UIName.TriangleUI, ((UICommandData)Heard("Menu_MoveToOtherScreen").data).UIname);
    }

    [Fact]
    public void EachPlatformTakesOnlyItsOwnSwitches()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        Start();
        Assert.True(Signals.gpv_ios_box_open);
        Assert.False(Signals.gpv_android_box_open);
        Assert.True(Signals.isIosShowBox);
        Assert.True(Signals.isCanShow_Level_InsertAd_ios);
        Assert.False(Signals.isCanShow_Level_InsertAd_android);

        // After Clear, a second Start must leave every one of these platform switches off, which
        // the combined check below asserts at once.
        Clear();
        Start();
        Assert.False(Signals.gpv_ios_box_open || Signals.gpv_android_box_open || Signals.isIosShowBox || Signals.isCanShow_Level_InsertAd_android);
        // the limits are asked for on every platform
        Assert.Equal(3, Signals.Level_Insert_Controller_Times);
    }

    [Fact]
    public void StartScreenNeedsConsentThenOpensTheMap()
    {
        Start();
        GameObject main = Scenes.MainScreen();
        // The test waits 2.5 seconds before the tap, and the tip needs another 2.5 seconds before
        // it hides.
        Scenes.Frames(2.5f);
        Scenes.Tap(main, "Center/StartBtn");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.True(Scenes.Shown(main, "TipsCon"));
        Assert.Equal("请阅读并接受隐私政策", Scenes.Text(main, "TipsCon"));
        Scenes.Frames(2.5f);
        Assert.False(Scenes.Shown(main, "TipsCon"));

        Scenes.Tap(main, "Center/RuleBtn");
        Assert.Contains("open URL http://cdn.example/seaport/notice/notice.html", log.ToString());

        // Two taps on the consent icon still leave the start button on the Main scene.
        Scenes.Tap(main, "Center/RightIconBtn");
        Scenes.Tap(main, "Center/RightIconBtn");
        Scenes.Tap(main, "Center/StartBtn");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);

        // With world set to 5 and one consent tap, start loads MapSelect, sets WorldData.world to
        // 0 and sets SelectMapTouch.world to 1.
        WorldData.world = 5;
        Scenes.Tap(main, "Center/RightIconBtn");
        Scenes.Tap(main, "Center/StartBtn");
        Assert.Equal("MapSelect", SceneManager.GetActiveScene().name);
        Assert.Equal(0, WorldData.world);
        Assert.Equal(1, SelectMapTouch.world);
        Assert.EndsWith("hide banner YOUR_BANNER_PLACEMENT_ID", log.ToString().TrimEnd());
    }

    [Fact]
    public void PlayScreenScalesByAspectRatioAndSettingsPauseTime()
    {
        Start();
        Scenes.MainScreen();
        GameObject play = Scenes.PlayView();
        Scenes.Frames(0.1f);
        Assert.Equal(0.85f, play.transform.Find("PlayingCon").localScale.x);
        Assert.Equal(0.85f, play.transform.Find("UpCenterCon").localScale.x);
        Scenes.Tap(play, "Down/SettingBtn");
        Assert.True(Scenes.Shown(play, "SettingCon"));
        Assert.Equal(0, Time.timeScale);

        Screen.SetResolution(1080, 2340, true);
        play = Scenes.PlayView();
        Scenes.Frames(0.1f);
        Assert.Equal(1f, play.transform.Find("PlayingCon").localScale.x);
        Assert.Equal(1f, play.transform.Find("Down").localScale.x);

        // a screen wider than the design scales its containers down to fit its height
        Screen.SetResolution(1536, 2048, true);
        // The settings panel left timeScale at 0, so it is set back to 1 before the next view is
        // built.
        Time.timeScale = 1;
        play = Scenes.PlayView();
        Scenes.Frames(0.1f);
        // Here 2048 / 1334 ≈ 1.5352 and 1536 / 750 = 2.048, so the expected scale is about 0.7496,
        // checked to four decimal places.
        Assert.Equal(2048 / 1334f / (1536 / 750f), play.transform.Find("Down").localScale.x, 4);
    }

    [Fact]
    public void AnalyticsStartForTheirSdkType()
    {
        Start();
        Scenes.MainScreen();
        Scenes.Frames(0.1f);
        Assert.Contains("[ReYun] started", log.ToString());
        Assert.Contains("[TalkingData] started, sdk type 0", log.ToString());

        GameObject other = new GameObject("SDK");
        other.AddComponent<SDKManager>().sdkType = 1;
        // Clearing the log means only output after the second SDK object counts: type 1 starts
        // TalkingData but not ReYun.
        log.GetStringBuilder().Clear();
        Scenes.Frames(0.1f);
        Assert.DoesNotContain("[ReYun]", log.ToString());
        Assert.Contains("[TalkingData] started, sdk type 1", log.ToString());
    }
}
