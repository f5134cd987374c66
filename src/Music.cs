/*
 * Keeps one music object alive across scene loads and mutes or unmutes its AudioSource on request.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    public static Music music;
    public static bool isMusic;
    void Awake()
    {
        // The first instance survives loads; any later copy from a reloaded scene destroys itself.
        if (music == null)
        {
            DontDestroyOnLoad(gameObject);
            music = this;
        }

        else
        {
            if (music != this)
            {
                Destroy(gameObject);
            }
        }
    }
    /// <summary>
    /// 音效开启
    /// </summary>
    public void MusicON()
    {
        GetComponent<AudioSource>().mute = false;
    }
    /// <summary>
    /// 音效关闭
    /// </summary>
    public void MusicOFF ()
    {

        GetComponent<AudioSource>().mute = true;
    }
}
