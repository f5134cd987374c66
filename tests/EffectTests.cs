/*
 * Checks the coin fly effect and the two audio singletons in a started game. The fly test spawns
 * coins at a start point and checks the count cap and the sprite path. It then shows that the
 * motion follows scaled time and that the coins are removed once they arrive. The audio test
 * checks three things: a second Music or SoundController ends up destroyed, Music survives a scene
 * load, and each sound method logs its clip while the switches toggle mute.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : GameTest
{
    [Fact]
    public void UpToTenCoinsFlyToTheCounterAndAreDestroyed()
    {
        Start();
        FlyEffect fly = Scenes.Fly();
        // Asks for 12 coins but only 10 children are created; the sprite name is the folder
        // argument followed by the gold argument.
        fly.FlyEffectShow(12, new Vector3(-200, -300, 0), "coin", 100f, "gold", "Images/");
        Assert.Equal(10, fly.FlyCon.transform.childCount);
        GameObject coin = fly.FlyCon.transform.Find("FlyCoin(Clone)").gameObject;
        Assert.Equal("Images/gold", coin.GetComponent<Image>().sprite.name);
        Assert.Equal(-200, coin.transform.position.x);

        // With timeScale 0, two seconds pass without moving the coin, so the flight runs on scaled
        // time.
        Time.timeScale = 0;
        Scenes.Frames(2f);
        Assert.Equal(-200, coin.transform.position.x);
        Time.timeScale = 1;
        Scenes.Frames(1f);
        Assert.True(coin.transform.position.y > -300);
        // Two seconds of normal time in total is enough for every coin to arrive and leave FlyCon.
        Scenes.Frames(1f);
        Assert.Equal(0, fly.FlyCon.transform.childCount);
        Assert.True(coin == null);
        Assert.Equal(300, coin.transform.position.x, 3);
        Assert.Equal(800, coin.transform.position.y, 3);

        // A count of 0 creates nothing, and with no sprite arguments a single coin uses
        // Images/coin.
        fly.FlyEffectShow(0, new Vector3(0, 0, 0));
        Assert.Equal(0, fly.FlyCon.transform.childCount);
        fly.FlyEffectShow(1, new Vector3(0, 0, 0));
        Assert.Equal("Images/coin", fly.FlyCon.transform.Find("FlyCoin(Clone)").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void OneMusicSurvivesAndSoundsPlayTheirClips()
    {
        Start();
        Scenes.MainScreen();
        Music first = Music.music;
        Music second = new GameObject("Music").AddComponent<Music>();
        // The second instance ends up destroyed and the static reference still points to the
        // first.
        Assert.True(second == null);
        Assert.Same(first, Music.music);
        UnityEngine.SceneManagement.SceneManager.LoadScene("MapSelect");
        // Music.music is still set after MapSelect loads.
        Assert.True(Music.music != null);

        Music.music.MusicOFF();
        Assert.True(Music.music.GetComponent<AudioSource>().mute);
        Music.music.MusicON();
        Assert.False(Music.music.GetComponent<AudioSource>().mute);

        SoundController s = SoundController.Sound;
        Assert.True(new GameObject("Sound").AddComponent<SoundController>() == null);
        s.ClearSound(); s.BombSound(); s.blitzSound(); s.ElecSound(); s.UnswapSound(); s.IceSound();
        s.LockSound(); s.ClickSound(); s.PassSound(); s.FailSound(); s.NoMoreSound();
        // Each sound method logs one play line, in call order, starting with the clear clip.
        Assert.Contains("clear\n[Engine] play sound bomb\n[Engine] play sound blitz\n[Engine] play sound elec\n[Engine] play sound unswap\n"
            + "[Engine] play sound ice\n[Engine] play sound lock\n[Engine] play sound click\n[Engine] play sound pass\n"
            + "[Engine] play sound fail\n[Engine] play sound nomore", log.ToString());
        s.SoundOFF();
        Assert.True(s.audiosource.mute);
        s.SoundON();
        Assert.False(s.audiosource.mute);
    }
}
