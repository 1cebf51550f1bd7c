/*
 * Checks that one frame from the boot scene switches to build index 1, destroys the Boot script,
 * keeps the BGM object through the load, and leaves its music playing exactly when
 * Settings.isMusicOn is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : SceneTest
{
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void BootLoadsTheMainMenuAndTheMusicSurvivesIt(bool musicOn)
    {
        Settings.isMusicOn = musicOn;
        var boot = new GameObject("Boot").AddComponent<Boot>();
        var bgm = new GameObject("BGM");
        var music = bgm.AddComponent<AudioSource>();
        bgm.AddComponent<BGM>();

        Host.Frame();

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(boot == null);
        Assert.False(bgm == null);
        Assert.Equal(musicOn, music.isPlaying);
    }
}
