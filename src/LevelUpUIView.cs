/*
 * Level-up screen view: init resolves its child objects by fixed path, wires the close button and
 * stretches the name banner to screen width. Showing the view starts the particle effect and
 * raises Event_ReSetLevelTipsText, which the mediator answers by calling ReSetLevelTipsText with
 * the model. The button raises BackToMenu.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;

public class LevelUpUIView : View
{
    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    internal const string BackToMenu = "BackToMenu";
    internal const string Event_ReSetLevelTipsText = "Event_ReSetLevelTipsText";

    GameObject effect;
    GameObject restBtn;
    GameObject nameBg;
    GameObject levelTipsText;

    internal void init()
    {
        restBtn = base.gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("closeBtn").gameObject;
        // The Button is added at run time, so each call to init attaches another Button and
        // another listener.
        Button btn = restBtn.AddComponent<Button>();
        effect = base.gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("effect").gameObject;
        nameBg = base.gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("LevelUpUINameBg").gameObject;
        levelTipsText = base.gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("LevelTipsText").gameObject;

        btn.onClick.AddListener(onClickContinue);

        Vector2 size = nameBg.GetComponent<RectTransform>().sizeDelta;
        // Only the width is replaced; the banner keeps its designed height.
        size.x = Screen.width;
        nameBg.GetComponent<RectTransform>().sizeDelta = size;

    }

    void Update() { }

    public override void ShowVisible(bool visible)
    {
        base.ShowVisible(visible);
        if (visible)
        {
            effect.GetComponent<ParticleSystem>().Play();
            dispatcher.Dispatch(Event_ReSetLevelTipsText);
        }
        else
        {
            effect.GetComponent<ParticleSystem>().Stop();
        }

    }

    public void onClickContinue()
    {
        dispatcher.Dispatch(BackToMenu);
    }

    internal void ReSetLevelTipsText(Model model)
    {
        // Example: level 7 shows "Lv.7".
        levelTipsText.GetComponent<Text>().text = "Lv." + model.GetLevel("").ToString();
    }
}
