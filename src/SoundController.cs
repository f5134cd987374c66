/*
 * Keeps one audio player alive for the whole game. The first instance to wake becomes the shared
 * static reference and survives scene loads, while later copies destroy themselves. Callers mute
 * or unmute its single AudioSource and play effects picked by a fixed index into the clip array.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Sound;

    public AudioClip[] SoundClips;
    public AudioSource audiosource;

    private void Awake()
    {
        if(Sound == null)
        {
            DontDestroyOnLoad(gameObject);
            Sound = this;
        }
        else if(Sound != this)
        {
            // A copy loaded with a new scene removes itself, so only one source plays.
            Destroy(gameObject);
        }
    }

    public void SoundON()
    {
        audiosource.mute = false;
    }

    public void SoundOFF()
    {
        // Muting the shared source also silences every one-shot effect below.
        audiosource.mute = true;
    }

    public void ClearSound()
    {
        // Each effect method uses a fixed slot, so SoundClips needs at least eleven entries in
        // this order; a missing slot throws IndexOutOfRangeException.
        audiosource.PlayOneShot(SoundClips[0]);
    }

    public void BombSound()
    {
        audiosource.PlayOneShot(SoundClips[1]);
    }
    
    public void blitzSound()
    {
        audiosource.PlayOneShot(SoundClips[2]);
    }
    
    public void ElecSound()
    {
        audiosource.PlayOneShot(SoundClips[3]);
    }
    
    public void UnswapSound()
    {
        audiosource.PlayOneShot(SoundClips[4]);
    }
    
    public void IceSound()
    {
        audiosource.PlayOneShot(SoundClips[5]);
    }

    public void LockSound()
    {
        audiosource.PlayOneShot(SoundClips[6]);
    }
    
    public void ClickSound()
    {
        audiosource.PlayOneShot(SoundClips[7]);
    }
    
    public void PassSound()
    {
        audiosource.PlayOneShot(SoundClips[8]);
    }
   
    public void FailSound()
    {
        audiosource.PlayOneShot(SoundClips[9]);
    }
    
    public void NoMoreSound()
    {
        audiosource.PlayOneShot(SoundClips[10]);
    }

}
