/*
 * Tests the level-end red packet, the double packet, the wallet box button and withdrawal through
 * the PlayScene menu's mediator and view. Most tests take the menu from PlayMenu and open the
 * level packet with OpenLevelPacket. It requests packet info, activates and shows the success
 * panel, taps its open button and waits for the video callback. Node paths are built from the
 * constants, so a renamed node in the menu hierarchy must be changed here too.
 */
using UnityEngine;
using Xunit;

public class PacketTests : GameTest
{
    const string Succ = "SuccConUI/ScreenAdaption_SuccUI_Center/Viewport/";
    const string Bg = "BoxGetSuccCon/BoxGetSuccConCenter/UpCon/NewBoxCon/NewBoxBg/";
    const string Icon = "BoxIconCon/BoxIconCenter/CanDoubleBoxIcon";
    const string CoinText = "UpCenteScale/UpCenter/BoxIconBtn/NowCoinText";

    GameObject menu;

    NewMenuMediator Mediator { get { return menu.GetComponent<NewMenuMediator>(); } }

    /// <summary>
    /// The request must come before the tap: without a token the tap shows the native ad instead of
    /// opening a packet, as the Windows test shows.
    /// </summary>
    void OpenLevelPacket()
    {
        Mediator.SendPassBoxInfo();
        Scenes.Find(menu, "SuccConUI").SetActive(true);
        menu.GetComponent<NewMenuView>().ShowSuccCon();
        Scenes.Tap(menu, Succ + "NewBoxCon/NewBoxBg/OpenBtn");
        Scenes.Frames(0.1f);
    }

    [Fact]
    public void LevelPacketOpensByVideoAndLeadsToTheNextLevel()
    {
        Start("SuccUI_NextLevel");
        menu = PlayMenu();
        Mediator.SendPassBoxInfo();
        // On Android the packet request stores a non-empty token in the model.
        Assert.NotEqual("", Model.redGiftToken_Common);
        Scenes.Find(menu, "SuccConUI").SetActive(true);
        menu.GetComponent<NewMenuView>().ShowSuccCon();
        Assert.True(Scenes.Shown(menu, Succ + "NewBoxCon"));
        Assert.False(Scenes.Shown(menu, Succ + "ADCon"));
        // Before the tap, the panel shows the packet, hides the ad panel and runs no timer.
        Assert.False(menu.GetComponent<NewMenuView>().isTimeGoOn);

        Scenes.Tap(menu, Succ + "NewBoxCon/NewBoxBg/OpenBtn");
        // The packet does not open on the tap itself but after the video plays on a later frame.
        Assert.False(Scenes.Shown(menu, "BoxGetSuccCon"));
        Scenes.Frames(0.1f);
        Assert.False(Scenes.Shown(menu, "SuccConUI"));
        Assert.True(Scenes.Shown(menu, "BoxGetSuccCon"));
        // The opened packet shows 0.3 and the top coin text matches; the first packet offers only
        // the timed close button, no double button.
        Assert.Equal("0.3元", Scenes.Text(menu, Bg + "BoxLeftShowCon/ShowText"));
        Assert.Equal("当前余额:0.3元", Scenes.Text(menu, Bg + "BoxLeftShowCon/ShowAnotherText"));
        Assert.Equal("0.3", Scenes.Text(menu, CoinText));
        Assert.True(Scenes.Shown(menu, Bg + "TimeShowCloseBtn"));
        Assert.False(Scenes.Shown(menu, Bg + "DoubleBtn"));

        // Closing the packet dispatches SuccUI_NextLevel.
        Scenes.Tap(menu, Bg + "TimeShowCloseBtn");
        Assert.False(Scenes.Shown(menu, "BoxGetSuccCon"));
        Assert.NotNull(Heard("SuccUI_NextLevel"));
    }

    [Fact]
    public void WithoutATokenTheNativeAdShowsAndNoPacketOpens()
    {
        // On Windows no token is stored, so the native ad panel shows, its timer starts and no
        // packet opens.
        Application.platform = RuntimePlatform.WindowsPlayer;
        Start();
        menu = PlayMenu();
        OpenLevelPacket();
        Assert.Equal("", Model.redGiftToken_Common);
        Assert.True(Scenes.Shown(menu, Succ + "ADCon"));
        Assert.True(menu.GetComponent<NewMenuView>().isTimeGoOn);
        Assert.False(Scenes.Shown(menu, "BoxGetSuccCon"));
    }

    [Fact]
    public void DoublePacketCountsDownAndDoublesByVideo()
    {
        Start();
        menu = PlayMenu();
        OpenLevelPacket();
        Mediator.SendCanDoubleBoxInfo();
        Assert.True(Scenes.Shown(menu, Icon));
        // The icon is placed at one of four x positions.
        Assert.Contains(Scenes.Find(menu, Icon).transform.localPosition.x, new[] { -76f, 43f, 202f, -270f });

        Scenes.Tap(menu, Icon);
        // Tapping the icon opens a 0.4 packet on top of the earlier 0.3, so the total reads 0.7.
        Assert.Equal("0.4元", Scenes.Text(menu, Bg + "BoxLeftShowCon/ShowText"));
        Assert.Equal("当前余额:0.7元", Scenes.Text(menu, Bg + "BoxLeftShowCon/ShowAnotherText"));
        // The countdown steps once a second: three, two, one, then the close button, with the
        // double button visible throughout.
        foreach (string step in new[] { "TimeShowThreeBtn", "TimeShowTwoBtn", "TimeShowOneBtn", "CloseBtn" })
        {
            Assert.True(Scenes.Shown(menu, Bg + step));
            Assert.True(Scenes.Shown(menu, Bg + "DoubleBtn"));
            Scenes.Frames(1f);
        }

        Scenes.Tap(menu, Bg + "DoubleBtn");
        Scenes.Frames(0.1f);
        // Doubling by video turns 0.4 into 0.8, raises the total from 0.7 to 1.1 (0.3 + 0.8) and
        // hides the double button.
        Assert.Equal("0.8元", Scenes.Text(menu, Bg + "BoxLeftShowCon/ShowText"));
        Assert.Equal("当前余额:1.1元", Scenes.Text(menu, Bg + "BoxLeftShowCon/ShowAnotherText"));
        Assert.Equal("1.1", Scenes.Text(menu, CoinText));
        Assert.False(Scenes.Shown(menu, Bg + "DoubleBtn"));

        // a packet doubles once
        Scenes.Tap(menu, Bg + "DoubleBtn");
        Scenes.Frames(0.1f);
        // The second tap leaves the total at 1.1.
        Assert.Equal("1.1", Scenes.Text(menu, CoinText));

        Scenes.Tap(menu, Bg + "CloseBtn");
        Assert.False(Scenes.Shown(menu, "BoxGetSuccCon"));
        // Closing the packet also hides the icon.
        Assert.False(Scenes.Shown(menu, Icon));
    }

    [Fact]
    public void CountdownWaitsOnScaledTimeAndStopsWhenDoubled()
    {
        Start();
        menu = PlayMenu();
        OpenLevelPacket();
        Mediator.SendCanDoubleBoxInfo();
        Scenes.Tap(menu, Icon);
        // With timeScale 0, two seconds leave the countdown on three; one second at normal scale
        // moves it to two.
        Time.timeScale = 0;
        Scenes.Frames(2f);
        Assert.True(Scenes.Shown(menu, Bg + "TimeShowThreeBtn"));
        Time.timeScale = 1;
        Scenes.Frames(1f);
        Assert.True(Scenes.Shown(menu, Bg + "TimeShowTwoBtn"));

        // Doubling stops the countdown: three seconds later only the close button shows and the
        // later steps never appear.
        Scenes.Tap(menu, Bg + "DoubleBtn");
        Scenes.Frames(3f);
        Assert.True(Scenes.Shown(menu, Bg + "CloseBtn"));
        Assert.False(Scenes.Shown(menu, Bg + "TimeShowOneBtn"));
        Assert.False(Scenes.Shown(menu, Bg + "TimeShowTwoBtn"));
    }

    [Fact]
    public void TheFirstPacketClosesAtOnceAndTheIconNeedsASuccessfulReply()
    {
        Start();
        menu = PlayMenu();
        // A successful CanDoubleBox reply that was not requested neither shows the icon nor stores
        // its token.
        Dispatcher.Dispatch("UIController_BackRedGiftReceiveInfo", new ScBallGetBallState { resultCode = 1, packetType = RedGiftState.CanDoubleBox, packetToken = "T9" });
        Assert.False(Scenes.Shown(menu, Icon));
        Assert.Equal("", Model.redGiftToken_CanDouble);

        Mediator.SendCanDoubleBoxInfo();
        string token = Model.redGiftToken_CanDouble;
        // no second query while the icon shows
        Mediator.SendCanDoubleBoxInfo();
        // The token is unchanged, so the second call made no new query.
        Assert.Equal(token, Model.redGiftToken_CanDouble);

        // This is the first double packet, so it opens with only the close button, no double
        // button and no countdown, even after 1.5 s.
        Scenes.Tap(menu, Icon);
        Assert.True(Scenes.Shown(menu, Bg + "CloseBtn"));
        Assert.False(Scenes.Shown(menu, Bg + "DoubleBtn"));
        Assert.False(Scenes.Shown(menu, Bg + "TimeShowThreeBtn"));
        Scenes.Frames(1.5f);
        Assert.False(Scenes.Shown(menu, Bg + "TimeShowTwoBtn"));
    }

    [Fact]
    public void WalletFillsTheCoinTextThenTheBoxButtonAsksForWithdrawal()
    {
        Start("Menu_MoveToOtherScreen");
        UnityEngine.SceneManagement.SceneManager.LoadScene("MapSelect");
        GameObject map = Scenes.MapSelect();
        Assert.True(Scenes.Shown(map, "UpCenter/BoxIconBtn"));
        Assert.True(Scenes.Shown(map, "UpCenter/BoxIconBtn/NowCoinText"));
        // On MapSelect the box button shows with a coin text of 0.
        Assert.Equal("0", Scenes.Text(map, "UpCenter/BoxIconBtn/NowCoinText"));
        // the first reply, as at the start, only refreshes the coin text
        Model.isCanFirstGetMyEatInfo = true;
        // With the first-reply flag set, the first tap dispatches nothing; the second dispatches a
        // move to TriangleUI.
        Scenes.Tap(map, "UpCenter/BoxIconBtn");
        Assert.Empty(heard);
        Scenes.Tap(map, "UpCenter/BoxIconBtn");
        Assert.Equal(UIName.TriangleUI, ((UICommandData)Heard("Menu_MoveToOtherScreen").data).UIname);
    }

    [Fact]
    public void BoxButtonStaysHiddenWithoutThePlatformsSwitch()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        Start();
        // On iPhone the box button follows gpv_ios_box_open, and false keeps it hidden.
        Signals.gpv_ios_box_open = false;
        UnityEngine.SceneManagement.SceneManager.LoadScene("MapSelect");
        GameObject map = Scenes.MapSelect();
        Assert.False(Scenes.Shown(map, "UpCenter/BoxIconBtn"));
    }

    [Fact]
    public void WithdrawalWithinTheBalanceMakesAnOrderInTheHistory()
    {
        Start("UIController_Triangle_GetNowCoinBackSuccToTriangleUI", "UIController_Triangle_GetTriangleHistoryBack_ToView");
        menu = PlayMenu();
        OpenLevelPacket();
        // The balance is 0.3 after the level packet, so a request for 5 comes back with null data
        // and leaves the coin text unchanged.
        Dispatcher.Dispatch("UIController_Triangle_SendUserInfo", new CsBallWithdraw { amount = 5 });
        Assert.Null(heard[0].data);
        Assert.Equal("0.3", Scenes.Text(menu, CoinText));

        // A request for 0.2 fits the balance, returns an order for that amount and leaves 0.1.
        Dispatcher.Dispatch("UIController_Triangle_SendUserInfo", new CsBallWithdraw { amount = 0.2 });
        Assert.Equal(0.2, ((WithdrawalOrder)heard[1].data).amount);
        Assert.Equal("0.1", Scenes.Text(menu, CoinText));

        Dispatcher.Dispatch("UIController_Triangle_GetTriangleHistory");
        // The history then holds just that one order.
        WithdrawalOrder[] orders = ((ScWithdrawalOrdersHistory)Heard("UIController_Triangle_GetTriangleHistoryBack_ToView").data).orders;
        Assert.Single(orders);
        Assert.Equal(0.2, orders[0].amount);
    }

    [Fact]
    public void GuideShowsOnceWithTimeFrozenAndNewLevelTipsToggle()
    {
        Start();
        menu = PlayMenu();
        // The guide pauses play with timeScale 0 until its confirm button restores 1, and a second
        // ShowGuideUI shows nothing.
        Mediator.ShowGuideUI();
        Assert.True(Scenes.Shown(menu, "GuideTipsCon"));
        Assert.Equal(0, Time.timeScale);
        Scenes.Tap(menu, "GuideTipsCon/ScreenAdaption_OverUI_Center/SureBtn");
        Assert.False(Scenes.Shown(menu, "GuideTipsCon"));
        Assert.Equal(1, Time.timeScale);
        Mediator.ShowGuideUI();
        Assert.False(Scenes.Shown(menu, "GuideTipsCon"));

        // ShowGuoGuanTips shows or hides the tip node according to its bool argument.
        Mediator.ShowGuoGuanTips(true);
        Assert.True(Scenes.Shown(menu, "LevelTipsCon/TipsCenter/gongxiguoguan"));
        Mediator.ShowGuoGuanTips(false);
        Assert.False(Scenes.Shown(menu, "LevelTipsCon/TipsCenter/gongxiguoguan"));
    }
}
