/*
 * Runs the start screen: it scales the listed containers, adds buttons at runtime, and lets play
 * begin only while the consent tick is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gameViewMain : MonoBehaviour
{
    public List<GameObject> scaleAdaptationList;
    public GameObject startBtn;
    public GameObject ruleBtn;
    public GameObject rightIconBtn;
    public GameObject rightIcon;    //选中
    public GameObject tipsCon;
    // Start is called before the first frame update
    void Start()
    {
        ScreenManager.Instance.CheckScale();
        ScaleAdaptationList();

        // The Buttons are added here, so these objects must not already carry one or AddComponent
        // returns null.
        startBtn.AddComponent<Button>().onClick.AddListener(OnClickStartBtn);
        ruleBtn.AddComponent<Button>().onClick.AddListener(ShowRule);
        rightIconBtn.AddComponent<Button>().onClick.AddListener(ChoiceRightIcon);
    }

    void ScaleAdaptationList()
    {
        for (var i = 0; i < scaleAdaptationList.Count; i++)
        {
            ScreenManager.Instance.ScaleCon(scaleAdaptationList[i]);
        }
    }

    void OnClickStartBtn()
    {
        // The tick's visibility is the consent state; pressing rightIconBtn toggles it.
        if(rightIcon.activeSelf)
        {
            // Both world values are set before the load so the map scene starts from them.
            WorldData.world = 0;
            SelectMapTouch.world = 1;
            SceneManager.LoadScene("MapSelect");//，回到选择地图界面

            ToponAdManager.Instance.hideBannerAd();
        }
        else
        {
            // Without consent play stays blocked and a tip asks the player to read and accept the
            // privacy policy.
            tipsCon.GetComponent<MapTipsControll>().Tips("请阅读并接受隐私政策");
        }
       
    }

    void ShowRule()
    {
        // Opens the notice page outside the game.
        Application.OpenURL("http://cdn.example/seaport/notice/notice.html");
    }

    void ChoiceRightIcon()
    {
        rightIcon.SetActive(!rightIcon.activeSelf);

        

    }
}
