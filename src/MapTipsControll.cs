using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message that hides itself again.
/// </summary>
public class MapTipsControll : MonoBehaviour
{
    public float showTime = 2f;

    public void Tips(string msg)
    {
        GetComponent<Text>().text = msg;
        gameObject.SetActive(true);
        CancelInvoke();
        Invoke("HideTips", showTime);
    }

    void HideTips()
    {
        gameObject.SetActive(false);
    }
}
