// The engine's part: builds the objects the scenes hold (Main, MapSelect, PlayScene), with the
// names and children the scripts look up, and taps and reads them as a player would.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Finds a descendant by a path of child names, such as "Down/SettingBtn".</summary>
    public static GameObject Find(GameObject root, string path)
    {
        // Path segments are followed one child at a time; a missing name makes Transform.Find
        // return null, and the next step then throws.
        Transform t = root.transform;
        foreach (string n in path.Split('/')) t = t.Find(n);
        return t.gameObject;
    }

    /// <summary>Runs frames at 32 a second, a length that adds up exactly.</summary>
    public static void Frames(float seconds)
    {
        // 1/32 is exact in binary, so the steps add up to the length; 0.1 s gives Round(3.2) = 3
        // frames and 2.5 s gives 80.
        Engine.RunFrames((int)System.Math.Round(seconds * 32), 1 / 32f);
    }

    public static void Tap(GameObject root, string path)
    {
        // The onClick listeners are called directly, so the object must already have a Button,
        // which the views add in their setup.
        Find(root, path).GetComponent<Button>().onClick.Invoke();
    }

    public static string Text(GameObject root, string path)
    {
        // Only objects built through Label have a Text component.
        return Find(root, path).GetComponent<Text>().text;
    }

    public static bool Shown(GameObject root, string path)
    {
        // activeSelf ignores the parents, so a child can read as shown inside a hidden panel.
        return Find(root, path).activeSelf;
    }

    /// <summary>Creates the children along the path that are missing; the last one starts hidden when asked.</summary>
    static GameObject Child(GameObject root, string path, bool active = true)
    {
        Transform t = root.transform;
        foreach (string n in path.Split('/'))
        {
            // Existing children are reused, so a longer path can extend a chain built earlier; for
            // example, SuccConUI is made hidden first and ADCon is later added under it.
            Transform next = t.Find(n);
            if (next == null)
            {
                next = new GameObject(n).transform;
                next.SetParent(t);
            }
            t = next;
        }
        // Only the last object takes the active flag; any missing children made along the way stay
        // active.
        t.gameObject.SetActive(active);
        return t.gameObject;
    }

    static GameObject Label(GameObject root, string path, bool active = true)
    {
        GameObject go = Child(root, path, active);
        // Adds the Text component that Text() reads.
        go.AddComponent<Text>();
        return go;
    }

    public static GameObject Root()
    {
        GameObject go = new GameObject("GameRoot");
        // GameRoot's Awake creates the GameContext and keeps the object across scene loads.
        go.AddComponent<GameRoot>();
        return go;
    }

    /// <summary>The start screen of Main and the managers that live there.</summary>
    public static GameObject MainScreen()
    {
        SceneManager.LoadScene("Main");
        GameObject managers = new GameObject("Managers");
        managers.AddComponent<ToponAdManager>();
        managers.AddComponent<SDKManager>();
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<Music>();
        GameObject sound = new GameObject("SoundController");
        SoundController sc = sound.AddComponent<SoundController>();
        sc.audiosource = sound.AddComponent<AudioSource>();
        // Eleven clips are made in this order, each named after its sound.
        string[] clips = { "clear", "bomb", "blitz", "elec", "unswap", "ice", "lock", "click", "pass", "fail", "nomore" };
        sc.SoundClips = new AudioClip[clips.Length];
        for (int i = 0; i < clips.Length; i++) sc.SoundClips[i] = new AudioClip { name = clips[i] };

        GameObject main = new GameObject("MainUI");
        gameViewMain view = main.AddComponent<gameViewMain>();
        view.scaleAdaptationList = new List<GameObject> { Child(main, "Center") };
        view.startBtn = Child(main, "Center/StartBtn");
        view.ruleBtn = Child(main, "Center/RuleBtn");
        view.rightIconBtn = Child(main, "Center/RightIconBtn");
        // RightIcon starts hidden.
        view.rightIcon = Child(main, "Center/RightIconBtn/RightIcon", false);
        view.tipsCon = Label(main, "TipsCon", false);
        view.tipsCon.AddComponent<MapTipsControll>();
        return main;
    }

    public static GameObject MapSelect()
    {
        GameObject map = new GameObject("MapUI");
        // The coin button and its text start hidden in MapSelect.
        Child(map, "UpCenter/BoxIconBtn", false);
        Label(map, "UpCenter/BoxIconBtn/NowCoinText", false);
        map.AddComponent<NewMenuView>();
        return map;
    }

    /// <summary>The play screen's menu, with its packet panels.</summary>
    public static GameObject PlayMenu()
    {
        GameObject menu = new GameObject("Menu");
        Child(menu, "UpCenteScale/UpCenter/BoxIconBtn", false);
        Label(menu, "UpCenteScale/UpCenter/BoxIconBtn/NowCoinText", false);
        Child(menu, "SuccConUI", false);
        Child(menu, "SuccConUI/ScreenAdaption_SuccUI_Center/Viewport/ADCon");
        Child(menu, "SuccConUI/ScreenAdaption_SuccUI_Center/Viewport/NewBoxCon/NewBoxBg/OpenBtn");
        Child(menu, "BoxGetSuccCon", false);
        string bg = "BoxGetSuccCon/BoxGetSuccConCenter/UpCon/NewBoxCon/NewBoxBg/";
        // All seven buttons of the packet panel start hidden.
        foreach (string n in new[] { "TimeShowCloseBtn", "TimeShowThreeBtn", "TimeShowTwoBtn", "TimeShowOneBtn", "CloseBtn", "TriangleBtn", "DoubleBtn" })
            Child(menu, bg + n, false);
        Label(menu, bg + "BoxLeftShowCon/ShowText");
        Label(menu, bg + "BoxLeftShowCon/ShowAnotherText");
        Child(menu, "BoxIconCon/BoxIconCenter/CanDoubleBoxIcon", false);
        Child(menu, "GuideTipsCon", false);
        Child(menu, "GuideTipsCon/ScreenAdaption_OverUI_Center/SureBtn");
        Child(menu, "LevelTipsCon/TipsCenter/gongxiguoguan", false);
        // SuccConView looks up SuccConUI and BoxGetSuccCon as direct children of its own object,
        // which is why both panels hang straight under Menu.
        menu.AddComponent<SuccConView>();
        menu.AddComponent<NewMenuView>();
        return menu;
    }

    public static GameObject PlayView()
    {
        GameObject play = new GameObject("PlayUI");
        Child(play, "Down/SettingBtn");
        Child(play, "SettingCon", false);
        GameView view = play.AddComponent<GameView>();
        view.scaleAdaptationList = new List<GameObject> { Child(play, "Down") };
        view.PlayingCon = Child(play, "PlayingCon");
        view.UpCenterCon = Child(play, "UpCenterCon");
        return play;
    }

    public static GameObject LevelUp()
    {
        GameObject levelUp = new GameObject("LevelUpUI");
        // Built inactive, so the screen stays hidden until it is shown.
        levelUp.SetActive(false);
        string vp = "ScreenAdaption_LevelUpUI_Center/Viewport/";
        Child(levelUp, vp + "closeBtn");
        Child(levelUp, vp + "effect").AddComponent<ParticleSystem>();
        Child(levelUp, vp + "LevelUpUINameBg");
        Label(levelUp, vp + "LevelTipsText");
        levelUp.AddComponent<LevelUpUIView>();
        return levelUp;
    }

    public static GameObject Over()
    {
        GameObject over = new GameObject("OverUI");
        // OverUIView.init looks up ScreenAdaption_OverUI_Center, Viewport, the four buttons and
        // the three texts by these exact names, so they must exist before it runs.
        over.SetActive(false);
        string vp = "ScreenAdaption_OverUI_Center/Viewport/";
        foreach (string n in new[] { "backBtn", "adBtn", "restBtn", "closeBtn" }) Child(over, vp + n);
        foreach (string n in new[] { "ScoreText", "BestScoreText", "AmountText" }) Label(over, vp + n);
        over.AddComponent<OverUIView>();
        return over;
    }

    public static FlyEffect Fly()
    {
        GameObject top = new GameObject("TopUI");
        FlyEffect fly = top.AddComponent<FlyEffect>();
        // A standalone template object with a coin image.
        fly.FlyMoveFabs = new GameObject("FlyCoin");
        fly.FlyMoveFabs.AddComponent<Image>().sprite = Resources.Load<Sprite>("Images/coin");
        fly.FlyCon = Child(top, "FlyCon");
        fly.MoveCoinPosObj = Child(top, "CoinIcon");
        // The fixed position of CoinIcon, the object handed to FlyEffect as MoveCoinPosObj.
        fly.MoveCoinPosObj.transform.position = new Vector3(300, 800, 0);
        return fly;
    }
}
