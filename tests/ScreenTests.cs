/*
 * Tests screen switching on PlayScene and the behaviour of the level-up and game-over screens,
 * driven by the UIController_ToOtherScreen command. StartPlay records the chosen events, waits on
 * the main screen for ads, loads PlayScene and keeps the level-up and over screen roots. Show
 * dispatches the command with a UI id and a show flag. The screens read PlayerPrefs Level, Score
 * and HighestScore, and the level interstitial uses the Signals counter and platform switches.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ScreenTests : GameTest
{
    const string LevelVp = "ScreenAdaption_LevelUpUI_Center/Viewport/";
    const string OverVp = "ScreenAdaption_OverUI_Center/Viewport/";

    GameObject levelUp, over;

    void StartPlay(params string[] listenTo)
    {
        Start(listenTo);
        Scenes.MainScreen();
        Scenes.Frames(2.5f);
        SceneManager.LoadScene("PlayScene");
        levelUp = Scenes.LevelUp();
        over = Scenes.Over();
    }

    void Show(int ui, bool show = true)
    {
        Dispatcher.Dispatch("UIController_ToOtherScreen", new UICommandData(ui, show));
    }

    [Fact]
    public void ScreensSwitchThroughUICommandWithMenuTipsOnce()
    {
        StartPlay("Menu_ShowTipsUI");
        Show(UIName.LevelUpUI);
        Assert.True(levelUp.activeSelf);
        Show(UIName.LevelUpUI, false);
        Assert.False(levelUp.activeSelf);
        // Showing and hiding the level-up screen leaves the banner alone.
        Assert.DoesNotContain("hide banner", log.ToString());

        // The shop's command opens the over screen, hides the banner and dispatches
        // Menu_ShowTipsUI once, with true.
        Dispatcher.Dispatch("ShopUI_ToOtherScreen", new UICommandData(UIName.OverUI, true));
        Assert.True(over.activeSelf);
        Assert.Single(heard);
        Assert.True((bool)heard[0].data);
        Assert.Contains("hide banner", log.ToString());
    }

    [Fact]
    public void LevelUpShowsTheLevelAndContinueCountsTowardTheInterstitial()
    {
        StartPlay("LevelUpUI_LevelUpToOtherScreen", "Clear_CreatBallNum");
        PlayerPrefs.SetInt("Level", 5);
        Show(UIName.LevelUpUI);
        Assert.Equal("Lv.5", Scenes.Text(levelUp, LevelVp + "LevelTipsText"));
        // Level 5 reads Lv.5, and the effect plays while the screen is open and stops when it
        // closes.
        Assert.True(Scenes.Find(levelUp, LevelVp + "effect").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(1080, Scenes.Find(levelUp, LevelVp + "LevelUpUINameBg").GetComponent<RectTransform>().sizeDelta.x);

        Scenes.Tap(levelUp, LevelVp + "closeBtn");
        Assert.False(levelUp.activeSelf);
        Assert.False(Scenes.Find(levelUp, LevelVp + "effect").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(UIName.MenuUI, ((UICommandData)Heard("LevelUpUI_LevelUpToOtherScreen").data).UIname);
        // Closing at level 5 adds one to the interstitial counter without dispatching
        // Clear_CreatBallNum.
        Assert.Equal(1, Signals.Level_Insert_Controller_Times_Cur);
        Assert.Null(Heard("Clear_CreatBallNum"));
    }

    [Fact]
    public void TheInterstitialCounterResetsOnlyWhenThePlatformAllows()
    {
        StartPlay("Clear_CreatBallNum");
        PlayerPrefs.SetInt("Level", 3);
        Scenes.Tap(levelUp, LevelVp + "closeBtn");
        // At level 3 closing leaves the counter at 0.
        Assert.Equal(0, Signals.Level_Insert_Controller_Times_Cur);

        PlayerPrefs.SetInt("Level", 4);
        // At level 4 with the Android switch off, four closes count up to 4 and dispatch nothing;
        // once it is on, the fifth close dispatches Clear_CreatBallNum and resets the counter.
        Signals.isCanShow_Level_InsertAd_android = false;
        for (int i = 0; i < 4; i++) Scenes.Tap(levelUp, LevelVp + "closeBtn");
        Assert.Equal(4, Signals.Level_Insert_Controller_Times_Cur);
        Assert.Empty(heard);

        Signals.isCanShow_Level_InsertAd_android = true;
        Scenes.Tap(levelUp, LevelVp + "closeBtn");
        Assert.Single(heard);
        Assert.Equal(0, Signals.Level_Insert_Controller_Times_Cur);

        // On iPhone the iOS switch decides instead: the count rises to 3, then resets on the next
        // close once the switch is set.
        Application.platform = RuntimePlatform.IPhonePlayer;
        for (int i = 0; i < 3; i++) Scenes.Tap(levelUp, LevelVp + "closeBtn");
        Assert.Equal(3, Signals.Level_Insert_Controller_Times_Cur);
        Signals.isCanShow_Level_InsertAd_ios = true;
        Scenes.Tap(levelUp, LevelVp + "closeBtn");
        Assert.Equal(0, Signals.Level_Insert_Controller_Times_Cur);
    }

    [Fact]
    public void GameOverShowsTheNumbersAndEachButtonLeavesIt()
    {
        StartPlay("OverUI_OverToOtherScreen", "OverUI_RestGame", "OverUI_ContinueGame");
        PlayerPrefs.SetInt("Score", 1200);
        PlayerPrefs.SetInt("HighestScore", 3400);
        // isGameOverToOverUI picks the ad button over the close button.
        Model.isGameOverToOverUI = true;
        Show(UIName.OverUI);
        Assert.Equal("1200", Scenes.Text(over, OverVp + "ScoreText"));
        Assert.Equal("3400", Scenes.Text(over, OverVp + "BestScoreText"));
        // With the default model data the amount reads 10.
        Assert.Equal("10元", Scenes.Text(over, OverVp + "AmountText"));
        Assert.True(Scenes.Shown(over, OverVp + "adBtn"));
        Assert.False(Scenes.Shown(over, OverVp + "closeBtn"));

        // The ad button closes the screen only after the video callback on a later frame, then
        // dispatches OverUI_ContinueGame.
        Scenes.Tap(over, OverVp + "adBtn");
        Assert.True(over.activeSelf);
        Scenes.Frames(0.1f);
        Assert.False(over.activeSelf);
        Assert.NotNull(Heard("OverUI_ContinueGame"));

        Model.isGameOverToOverUI = false;
        Show(UIName.OverUI);
        Assert.False(Scenes.Shown(over, OverVp + "adBtn"));
        Assert.True(Scenes.Shown(over, OverVp + "closeBtn"));
        Scenes.Tap(over, OverVp + "closeBtn");
        Assert.False(over.activeSelf);

        // Restart and back each close the screen, and back asks to move to MenuUI.
        Show(UIName.OverUI);
        Scenes.Tap(over, OverVp + "restBtn");
        Assert.False(over.activeSelf);
        Assert.NotNull(Heard("OverUI_RestGame"));

        Show(UIName.OverUI);
        Scenes.Tap(over, OverVp + "backBtn");
        Assert.False(over.activeSelf);
        Assert.Equal(UIName.MenuUI, ((UICommandData)Heard("OverUI_OverToOtherScreen").data).UIname);
        // the level-up screen's own dispatcher is not the over screen's
        Show(UIName.OverUI);
        Scenes.Tap(levelUp, LevelVp + "closeBtn");
        Assert.True(over.activeSelf);
    }

    [Fact]
    public void WithoutAWalletTheWithdrawalAmountIsHidden()
    {
        StartPlay();
        // A null myEat hides the amount; a wallet's moreXWithdrawalAmount of 2.5 is shown with the
        // unit suffix.
        Model.myEat = null;
        Show(UIName.OverUI);
        Assert.False(Scenes.Shown(over, OverVp + "AmountText"));
        Model.myEat = new ScBallGetMyEat { wallet = new BallWallet { moreXWithdrawalAmount = 2.5 } };
        Show(UIName.OverUI);
        Assert.True(Scenes.Shown(over, OverVp + "AmountText"));
        Assert.Equal("2.5元", Scenes.Text(over, OverVp + "AmountText"));
    }

    [Fact]
    public void TopUICommandForwardsAFlyEffectRequest()
    {
        Start("TopUI_FlyEffect");
        object request = new object();
        Dispatcher.Dispatch("TopUI_Command_FlyEffect", request);
        // The very same object is forwarded.
        Assert.Same(request, Heard("TopUI_FlyEffect").data);
    }
}
