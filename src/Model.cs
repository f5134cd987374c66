/*
 * Keeps the game's data in one injected singleton. Some fields last only for the session: server
 * replies, red packet tokens, UI flags and UI_View_Dic, which maps UIName ids to each screen's
 * View. The getters and setters for level, scores, locale and volumes go through PlayerPrefs. The
 * per-key getters add the key to a fixed prefix, so GetLevel("") reads the "Level" entry and
 * GetLevel("2") reads "Level2". Missing entries give level 1, score 0, an empty locale or volume
 * 1.
 */
using System.Collections.Generic;
using System.Globalization;
using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// The game's data: saved values live in PlayerPrefs, the rest only for the session.
/// </summary>
public class Model
{
    public Dictionary<int, View> UI_View_Dic = new Dictionary<int, View>();

    public ScBallGetMyEat myEat;
    public ScBall_openBallSingle TriangleInfo;
    public string redGiftToken_Common = "";
    public string redGiftToken_CanDouble = "";
    public bool isShowMenuTipsUI;
    public bool isCanFirstGetMyEatInfo = true;
    public bool isGameOverToOverUI;

    public int GetLevel(string key)
    {
        return PlayerPrefs.GetInt("Level" + key, 1);
    }

    public int GetScore(string key)
    {
        return PlayerPrefs.GetInt("Score" + key, 0);
    }

    public int GetHighestScore(string key)
    {
        return PlayerPrefs.GetInt("HighestScore" + key, 0);
    }

    public string GetLocale()
    {
        return PlayerPrefs.GetString("Locale", "");
    }

    public void SetLocale(string locale)
    {
        PlayerPrefs.SetString("Locale", locale);
    }

    public double GetSoundMusicVolume()
    {
        return GetVolume("SoundMusicVolume");
    }

    public void SetSoundMusicVolume(double volume)
    {
        SetVolume("SoundMusicVolume", volume);
    }

    public double GetSoundEffectVolume()
    {
        return GetVolume("SoundEffectVolume");
    }

    public void SetSoundEffectVolume(double volume)
    {
        SetVolume("SoundEffectVolume", volume);
    }

    // saved round-trip, so a volume comes back as the double that was set
    private double GetVolume(string key)
    {
        // An unset volume key parses the default "1" and gives 1.0; a volume set as 0.5 is stored
        // as "0.5" and comes back as 0.5.
        return double.Parse(PlayerPrefs.GetString(key, "1"), CultureInfo.InvariantCulture);
    }

    private void SetVolume(string key, double volume)
    {
        PlayerPrefs.SetString(key, volume.ToString("R", CultureInfo.InvariantCulture));
    }
}
