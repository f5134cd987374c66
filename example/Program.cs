// Starts the game as a 1080x1920 Android phone would and plays through its screens, printing what
// they show. The engine's part only: building scenes, running frames and tapping buttons.
using System;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Prints a blank line and a "== " heading so each stage of the run stands apart in the output.
    /// </summary>
    static void Step(string what)
    {
        Console.WriteLine();
        Console.WriteLine("== " + what);
    }

    public static void Main()
    {
        // Against ScreenManager's 750x1334 design, a width of 1080 gives 1.44 screen pixels per
        // unit, and 1920/1334/1.44 ≈ 0.9995 is just under 1, so ScaleCon would shrink a container
        // very slightly.
        Screen.SetResolution(1080, 1920, true);
        Application.platform = RuntimePlatform.Android;

        Step("start");
        Scenes.Root();
        // Scenes.Root adds GameRoot, whose Awake builds the GameContext; only after that does
        // MVCSContext.firstContext exist, so the dispatcher has to be fetched after Root.
        IEventDispatcher dispatcher = StrangeIocUtils.GetContextDispatcher();
        // events for the parts of the game that aren't here
        foreach (string e in new[] { "Menu_MoveToOtherScreen", "Menu_ShowTipsUI", "LevelUpUI_LevelUpToOtherScreen", "OverUI_OverToOtherScreen",
            "OverUI_RestGame", "OverUI_ContinueGame", "Clear_CreatBallNum", "SuccUI_NextLevel", "Setting_LocaleChanged", "TopUI_FlyEffect",
            "UIController_Triangle_GetNowCoinBackSuccToTriangleUI" })
        {
            // Each listener prints its own event name, followed by the payload when one is sent.
            string name = e;
            dispatcher.AddListener(name, (IEvent evt) => Console.WriteLine("   -> " + name + (evt.data == null ? "" : " " + evt.data)));
        }
        // Until the server sends the limit, Level_Insert_Controller_Times prints as 99999; the
        // bools print false until set.
        GameSignalManager signals = GameSignalManager.getInstance();
        Console.WriteLine("box switch (Android): " + signals.gpv_android_box_open + ", level interstitial: " + signals.isCanShow_Level_InsertAd_android
            + ", level limit: " + signals.Level_Insert_Controller_Times + ", all-insert times: " + signals.gpv_all_insert_times);

        Step("Main: the start screen, the managers start");
        GameObject main = Scenes.MainScreen();
        // 2.5 s runs 80 frames of 1/32 s each.
        Scenes.Frames(2.5f);
        // This first start tap comes before the right icon is tapped, and the tip text is read
        // straight after it.
        Scenes.Tap(main, "Center/StartBtn");
        Console.WriteLine("start without consent, tip: " + Scenes.Text(main, "TipsCon"));
        Scenes.Tap(main, "Center/RuleBtn");
        // RightIcon, the child of this button, is built hidden, so this tap comes before the
        // second start.
        Scenes.Tap(main, "Center/RightIconBtn");
        Scenes.Tap(main, "Center/StartBtn");
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name + ", world " + WorldData.world + ", map world " + SelectMapTouch.world);

        Step("MapSelect: the wallet in the corner");
        GameObject map = Scenes.MapSelect();
        Console.WriteLine("box button shown: " + Scenes.Shown(map, "UpCenter/BoxIconBtn") + ", coins: " + Scenes.Text(map, "UpCenter/BoxIconBtn/NowCoinText"));

        Step("PlayScene");
        // The scene is loaded before its objects are built, so they belong to PlayScene.
        SceneManager.LoadScene("PlayScene");
        GameObject play = Scenes.PlayView();
        GameObject menu = Scenes.PlayMenu();
        Scenes.LevelUp();
        Scenes.Over();
        FlyEffect fly = Scenes.Fly();
        // 0.1 s rounds to 3 frames (3.2 rounded).
        Scenes.Frames(0.1f);
        Console.WriteLine("playing scale: " + play.transform.Find("PlayingCon").localScale);
        Scenes.Tap(play, "Down/SettingBtn");
        Console.WriteLine("settings shown: " + Scenes.Shown(play, "SettingCon") + ", time scale " + Time.timeScale);
        // The time scale is put back to 1 whatever the settings panel left it at.
        Time.timeScale = 1;

        Step("guide");
        NewMenuMediator menuMediator = menu.GetComponent<NewMenuMediator>();
        menuMediator.ShowGuideUI();
        Console.WriteLine("guide shown: " + Scenes.Shown(menu, "GuideTipsCon") + ", time scale " + Time.timeScale);
        Scenes.Tap(menu, "GuideTipsCon/ScreenAdaption_OverUI_Center/SureBtn");
        Console.WriteLine("guide closed, time scale " + Time.timeScale);

        Step("level passed: the red packet");
        string bg = "BoxGetSuccCon/BoxGetSuccConCenter/UpCon/NewBoxCon/NewBoxBg/";
        // The pass box info is sent before the panel is shown.
        menuMediator.SendPassBoxInfo();
        NewMenuView menuView = menu.GetComponent<NewMenuView>();
        // SuccConUI is built hidden, so it is switched on before ShowSuccCon.
        Scenes.Find(menu, "SuccConUI").SetActive(true);
        menuView.ShowSuccCon();
        Console.WriteLine("packet panel shown: " + Scenes.Shown(menu, "SuccConUI/ScreenAdaption_SuccUI_Center/Viewport/NewBoxCon"));
        Scenes.Tap(menu, "SuccConUI/ScreenAdaption_SuccUI_Center/Viewport/NewBoxCon/NewBoxBg/OpenBtn");
        Scenes.Frames(0.1f);
        Console.WriteLine("opened: " + Scenes.Text(menu, bg + "BoxLeftShowCon/ShowText") + " " + Scenes.Text(menu, bg + "BoxLeftShowCon/ShowAnotherText")
            + ", coins: " + Scenes.Text(menu, "UpCenteScale/UpCenter/BoxIconBtn/NowCoinText"));
        Scenes.Tap(menu, bg + "TimeShowCloseBtn");

        Step("the double red packet");
        menuMediator.SendCanDoubleBoxInfo();
        Console.WriteLine("icon shown at " + Scenes.Find(menu, "BoxIconCon/BoxIconCenter/CanDoubleBoxIcon").transform.localPosition);
        Scenes.Tap(menu, "BoxIconCon/BoxIconCenter/CanDoubleBoxIcon");
        Console.WriteLine("first opening: " + Scenes.Text(menu, bg + "BoxLeftShowCon/ShowText") + " " + Scenes.Text(menu, bg + "BoxLeftShowCon/ShowAnotherText"));
        // The four countdown objects are checked in order, and one second (32 frames) runs between
        // checks.
        foreach (string n in new[] { "TimeShowThreeBtn", "TimeShowTwoBtn", "TimeShowOneBtn", "CloseBtn" })
        {
            Console.WriteLine("countdown: " + n + " shown " + Scenes.Shown(menu, bg + n));
            Scenes.Frames(1f);
        }
        Scenes.Tap(menu, bg + "DoubleBtn");
        Scenes.Frames(0.1f);
        Console.WriteLine("doubled: " + Scenes.Text(menu, bg + "BoxLeftShowCon/ShowText") + " " + Scenes.Text(menu, bg + "BoxLeftShowCon/ShowAnotherText"));
        Scenes.Tap(menu, bg + "CloseBtn");
        // The value is negated, so true means BoxGetSuccCon is hidden.
        Console.WriteLine("packet closed: " + !Scenes.Shown(menu, "BoxGetSuccCon"));

        Step("the wallet and a withdrawal");
        Scenes.Tap(menu, "UpCenteScale/UpCenter/BoxIconBtn");
        // The payload asks to withdraw 0.5; the message sender dispatches its reply under
        // UIController_Triangle_GetNowCoinBack.
        dispatcher.Dispatch("UIController_Triangle_SendUserInfo", new CsBallWithdraw { amount = 0.5 });
        Console.WriteLine("coins after withdrawing 0.5: " + Scenes.Text(menu, "UpCenteScale/UpCenter/BoxIconBtn/NowCoinText"));
        // The listener is added before the history request below so the reply is caught; it casts
        // the data to ScWithdrawalOrdersHistory and prints each order with its amount in 元.
        dispatcher.AddListener("UIController_Triangle_GetTriangleHistoryBack_ToView", (IEvent e) =>
        {
            foreach (WithdrawalOrder o in ((ScWithdrawalOrdersHistory)e.data).orders) Console.WriteLine("history: " + o.orderId + " " + o.amount + "元");
        });
        dispatcher.Dispatch("UIController_Triangle_GetTriangleHistory");

        Step("level up");
        // Model is bound as a singleton, so this is the same instance the screens fill.
        Model model = MVCSContext.firstContext.injectionBinder.GetInstance<Model>();
        // "Level" is the key that Model.GetLevel("") reads.
        PlayerPrefs.SetInt("Level", 5);
        // 3 is UIName.LevelUpUI.
        dispatcher.Dispatch("UIController_ToOtherScreen", new UICommandData(UIName.LevelUpUI, true));
        GameObject levelUp = model.UI_View_Dic[UIName.LevelUpUI].gameObject;
        string vp = "ScreenAdaption_LevelUpUI_Center/Viewport/";
        Console.WriteLine("level text: " + Scenes.Text(levelUp, vp + "LevelTipsText") + ", particles " + Scenes.Find(levelUp, vp + "effect").GetComponent<ParticleSystem>().isPlaying);
        Scenes.Tap(levelUp, vp + "closeBtn");
        Console.WriteLine("level-up shown: " + levelUp.activeSelf + ", counted toward the interstitial: " + signals.Level_Insert_Controller_Times_Cur);

        Step("game over");
        // "Score" and "HighestScore" are the keys that GetScore("") and GetHighestScore("") read.
        PlayerPrefs.SetInt("Score", 1200);
        PlayerPrefs.SetInt("HighestScore", 3400);
        // Marks that the over screen is reached from a game over; adBtn shows only when the view
        // is given mode 2.
        model.isGameOverToOverUI = true;
        dispatcher.Dispatch("UIController_ToOtherScreen", new UICommandData(UIName.OverUI, true));
        GameObject over = model.UI_View_Dic[UIName.OverUI].gameObject;
        vp = "ScreenAdaption_OverUI_Center/Viewport/";
        Console.WriteLine("score " + Scenes.Text(over, vp + "ScoreText") + ", best " + Scenes.Text(over, vp + "BestScoreText")
            + ", withdrawal lacks " + Scenes.Text(over, vp + "AmountText") + ", ad offered " + Scenes.Shown(over, vp + "adBtn"));
        Scenes.Tap(over, vp + "adBtn");
        Scenes.Frames(0.1f);
        Console.WriteLine("over screen shown: " + over.activeSelf);

        Step("coins fly");
        // Twelve coins start from the origin; CoinIcon, set to (300, 800, 0), is the position
        // handed to FlyEffect.
        fly.FlyEffectShow(12, new Vector3(0, 0, 0));
        Console.WriteLine("coins in flight: " + fly.FlyCon.transform.childCount);
        // 2 s is 64 frames.
        Scenes.Frames(2f);
        Console.WriteLine("coins in flight after 2 s: " + fly.FlyCon.transform.childCount);

        Step("settings");
        SettingManager settings = MVCSContext.firstContext.injectionBinder.GetInstance<SettingManager>();
        // Model stores a volume as its round-trip string, so 0.5 is saved as "0.5".
        settings.SetItemValue(SettingItemType.SoundMusic, 0.5);
        settings.SetItemValue(SettingItemType.SettingLocale, "en_US");
        foreach (SettingItem item in settings.GetSettingItems()) Console.WriteLine(item.Type + " = " + item.ValueString);

        Step("music and sound");
        // Unity's == null is true once an object is destroyed, so the printed value tells whether
        // the duplicate survived.
        Music second = new GameObject("Music").AddComponent<Music>();
        Console.WriteLine("a second music object is gone: " + (second == null));
        // The sound calls after SoundOFF show whether sounds still play while muted.
        Music.music.MusicOFF();
        SoundController.Sound.ClickSound();
        SoundController.Sound.SoundOFF();
        SoundController.Sound.PassSound();
        Console.WriteLine("music muted: " + Music.music.GetComponent<AudioSource>().mute);
    }
}
