using UnityEngine;

/// <summary>
/// Fits the 750x1334 design to the screen.
/// </summary>
public class ScreenManager
{
    public static readonly ScreenManager Instance = new ScreenManager();

    const float DesignWidth = 750f;
    const float DesignHeight = 1334f;

    // screen pixels per design unit
    public float scaleFactor = 1f;

    public void CheckScale()
    {
        scaleFactor = Screen.width / DesignWidth;
    }

    public void ScaleCon(GameObject con)
    {
        // a relatively wider screen is too short for the design height
        float fit = Screen.height / DesignHeight / scaleFactor;
        if (fit < 1f)
        {
            con.transform.localScale = new Vector3(fit, fit, 1f);
        }
    }
}
