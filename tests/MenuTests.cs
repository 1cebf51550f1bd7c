/*
 * Drives the main menu, credits and settings scripts and checks what they show and which build
 * index becomes active. Menu() clears the static Finish flags and fills the menu's serialized
 * fields, so each test starts with nothing finished. The progress test then sets one flag per
 * frame and checks the menu after each one. Button tests call each handler and advance a frame
 * before reading the active scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    static MainMenu Menu()
    {
        // Finish flags are static, so progress from an earlier test would leak in without this
        // reset before the first frame.
        Finish.tutorial = Finish.level1 = Finish.level2 = Finish.level3 = Finish.level4 = false;
        var menu = new GameObject("Menu").AddComponent<MainMenu>();
        Fill(menu);
        Host.Frame();
        return menu;
    }

    [Fact]
    public void EachFinishedLevelShowsItsIngredientAndUnlocksTheNext()
    {
        var m = Menu();
        Assert.False(m.paper_scroll.enabled || m.egg.enabled || m.green1.enabled || m.level1.activeSelf || m.level4.activeSelf || m.cake.activeSelf);
        Finish.tutorial = true;
        Host.Frame();
        // Each stage expects its ingredient shown, its matching field (scroll, egg_t, milk_t,
        // flour_t) destroyed, since a destroyed object compares equal to null, and only the next
        // level button active.
        Assert.True(m.paper_scroll.enabled && m.recipe.enabled && m.scroll == null && m.level1.activeSelf && !m.level2.activeSelf);
        Finish.level1 = true;
        Host.Frame();
        Assert.True(m.egg.enabled && m.green1.enabled && m.egg_t == null && m.level2.activeSelf && !m.level3.activeSelf);
        Finish.level2 = true;
        Host.Frame();
        Assert.True(m.milk.enabled && m.green2.enabled && m.milk_t == null && m.level3.activeSelf && !m.level4.activeSelf);
        Finish.level3 = true;
        Host.Frame();
        Assert.True(m.flour.enabled && m.green3.enabled && m.flour_t == null && m.level4.activeSelf && !m.cake.activeSelf);
        Finish.level4 = true;
        Host.Frame();
        Assert.True(m.apple.enabled && m.cake.activeSelf);
        // In the final state green1 and green3, which earlier stages turned on, are expected off
        // again.
        Assert.False(m.cake_recipe.enabled || m.egg_recipe.enabled || m.apple_recipe.enabled || m.apple_t.enabled || m.green1.enabled || m.green3.enabled);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAndQuitQuits()
    {
        var m = Menu();
        // Build indices each handler must load: Tutorial 2, Level_1 to Level_4 3 to 6, Boss 7,
        // Settings 9. One menu is reused for every click.
        foreach (var (click, scene) in new (Action, int)[] { (m.Tutorial, 2), (m.Level_1, 3), (m.Level_2, 4), (m.Level_3, 5), (m.Level_4, 6), (m.Boss, 7), (m.Settings, 9) })
        {
            click();
            Host.Frame();
            Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        }
        m.Quit();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void CreditsGoBackToTheMenuOrQuit()
    {
        var credits = new GameObject("Credits").AddComponent<Credits>();
        credits.ExitGame();
        Assert.True(Application.quitRequested);
        // Called after ExitGame, and the load to index 1 is still expected.
        credits.MainMenu();
        Host.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SettingsSetResolutionFullscreenAndMusic()
    {
        // 1920x1080 appears at two refresh rates, yet the dropdown must list only 1920 x 1080 and
        // 1280 x 720, leaving out the repeated size and 1366 x 768.
        Screen.resolutions = new[] { (1920, 1080, 60), (1280, 720, 60), (1366, 768, 60), (1920, 1080, 144) }
            .Select(r => new Resolution { width = r.Item1, height = r.Item2, refreshRate = r.Item3 }).ToArray();
        Screen.currentResolution = Screen.resolutions[1];
        Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
        Settings.isMusicOn = true;
        var bgm = new GameObject("BGM");
        var music = bgm.AddComponent<AudioSource>();
        bgm.AddComponent<BGM>();
        var settings = new GameObject("Settings").AddComponent<Settings>();
        Fill(settings);
        Host.Frame();

        var dropdown = Get<Dropdown>(settings, "resolutions_dropdown");
        Assert.Equal(new[] { "1920 x 1080", "1280 x 720" }, dropdown.options.Select(o => o.text));
        // Index 1 is selected because currentResolution was set to resolutions[1] above.
        Assert.Equal(1, dropdown.value);
        settings.SetResolution(0);
        Assert.Equal(Screen.resolutions[0], Screen.currentResolution);
        Assert.True(Get<Toggle>(settings, "fullscreen").isOn);
        settings.ChangeFulscreenMode();
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        settings.ChangeFulscreenMode();
        Assert.Equal(FullScreenMode.FullScreenWindow, Screen.fullScreenMode);

        var toggle = Get<Toggle>(settings, "music");
        Assert.True(toggle.isOn);
        // ToggleMusic reads the toggle's isOn, so the toggle is changed first. The assertions tie
        // Settings.isMusicOn to the BGM object's AudioSource playing.
        toggle.isOn = false;
        settings.ToggleMusic();
        Assert.False(Settings.isMusicOn || music.isPlaying);
        toggle.isOn = true;
        settings.ToggleMusic();
        Assert.True(Settings.isMusicOn && music.isPlaying);
        settings.GoToMainMenu();
        Host.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
