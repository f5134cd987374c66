using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// View for the game-over screen; the numbers and the buttons on offer are filled through the
/// mediator each time it is shown.
/// </summary>
public class OverUIView : View
{
    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    GameObject backBtn;
    GameObject adBtn;
    GameObject restBtn;
    GameObject closeBtn;
    GameObject scoreText;
    GameObject bestScoreText;
    GameObject amountText;

    internal void init()
    {
        Transform viewport = base.gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("Viewport");
        backBtn = viewport.Find("backBtn").gameObject;
        backBtn.AddComponent<Button>().onClick.AddListener(() => dispatcher.Dispatch("BackToMenu"));
        adBtn = viewport.Find("adBtn").gameObject;
        adBtn.AddComponent<Button>().onClick.AddListener(() => dispatcher.Dispatch("ADPLAYMenu"));
        restBtn = viewport.Find("restBtn").gameObject;
        restBtn.AddComponent<Button>().onClick.AddListener(() => dispatcher.Dispatch("RESTMenu"));
        closeBtn = viewport.Find("closeBtn").gameObject;
        closeBtn.AddComponent<Button>().onClick.AddListener(() => dispatcher.Dispatch("Event_OnClickCloseBtn"));
        scoreText = viewport.Find("ScoreText").gameObject;
        bestScoreText = viewport.Find("BestScoreText").gameObject;
        amountText = viewport.Find("AmountText").gameObject;
    }

    public override void ShowVisible(bool visible)
    {
        base.ShowVisible(visible);
        if (visible)
        {
            dispatcher.Dispatch("Event_ChoiceUIState");
            dispatcher.Dispatch("Show");
        }
    }

    internal void ShowcurNum(int score, int best, float amount)
    {
        scoreText.GetComponent<Text>().text = score.ToString();
        bestScoreText.GetComponent<Text>().text = best.ToString();
        // -999: no wallet known yet
        amountText.SetActive(amount != -999f);
        amountText.GetComponent<Text>().text = amount + "元";
    }

    /// <summary>
    /// Mode 1 offers closing, as the round goes on; mode 2 offers an ad to go on after game over.
    /// </summary>
    internal void ShowUI(int mode)
    {
        closeBtn.SetActive(mode == 1);
        adBtn.SetActive(mode == 2);
    }
}
