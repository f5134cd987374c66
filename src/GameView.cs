/*
 * Sets up the in-game screen on Start: it scales the listed containers through ScreenManager,
 * wires a runtime-added Button on the settings button that opens the settings panel and pauses
 * time, sizes the play area by screen aspect ratio, and clears the native ad view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class GameView : MonoBehaviour
{
    public List<GameObject> scaleAdaptationList;
    GameObject SettingBtn;
    GameObject SuccCon;
    GameObject SettingCon;
    public GameObject PlayingCon;
    public GameObject UpCenterCon;
    public GameObject SetingIcon;
    public GameObject SetingCon;
    // Use this for initialization
    void Start()
    {
        ScreenManager.Instance.CheckScale();
        ScaleAdaptationList();

        // The path Down/SettingBtn must exist under this object, or Find returns null and Start
        // throws here.
        SettingBtn = gameObject.transform.Find("Down").Find("SettingBtn").gameObject;
        SettingBtn.AddComponent<Button>().onClick.AddListener(OnClickSettingBtn);

        SettingCon = gameObject.transform.Find("SettingCon").gameObject;

        decimal a = decimal.Round(decimal.Parse((Screen.width / (float)Screen.height).ToString()), 6);
        decimal b = decimal.Round(decimal.Parse((0.5622189f).ToString()), 6);
        // Example: a 1080x1920 screen gives 0.5625, which is at least the constant rounded to
        // 0.562219, so the play area and top bar shrink to 0.85.
        if (a >= b)
        {
            PlayingCon.transform.position = new Vector3(0, 0.15f, -1);
            PlayingCon.transform.localScale = new Vector3(.85f, .85f, 0);

            UpCenterCon.transform.localScale = new Vector3(.85f, .85f, 1);
        }
        else
        {
            
            PlayingCon.transform.position = new Vector3(0, 0.15f, -1);
            PlayingCon.transform.localScale = new Vector3(1f, 1f, 0);
            
            UpCenterCon.transform.localScale = new Vector3(1f, 1f, 1);
        }


        ToponAdManager.Instance.CleanNativeAdView();
        

    }

    internal void ScaleAdaptationList()
    {
        for (var i = 0; i < scaleAdaptationList.Count; i++)
        {
            ScreenManager.Instance.ScaleCon(scaleAdaptationList[i]);
        }
    }

    void OnClickSettingBtn()
    {
        SettingCon.SetActive(true);

        // A timeScale of 0 also freezes Time.time, so curve movers stop advancing while the panel
        // is open.
        Time.timeScale = 0;
    }
}
