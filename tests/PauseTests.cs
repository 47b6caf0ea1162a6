/*
 * Pauses and resumes Level_1 through the Play driver and checks what the pause menu changes:
 * timeScale, sound effects against the music, which sub-panel is visible, bestiary paging, and
 * leaving to the main menu, to a saved quit and through the cheats. Each test builds its own Play,
 * so saves land in a fresh folder, and disposing it fails the test if anything was written to the
 * error stream.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PauseTests
{
    /// <summary>
    /// Reads the child's own active flag under the pause panel. Find on the panel must succeed, so
    /// call this only while the game is paused.
    /// </summary>
    static bool Shown(Play p, string name) => p.Find("PauseMenuPanel").transform.Find(name).gameObject.activeSelf;

    [Fact]
    public void EscapeStopsTimeAndSoundsButMusicAndEachPanelOpensAlone()
    {
        using var p = new Play();
        p.Enter("Level_1");
        var sounds = p.Get<AudioManager>("AudioManager").sounds;
        p.Do("press Jump", "press Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(sounds.First(s => s.name == "Jump_1").source.isPlaying);
        Assert.True(sounds.First(s => s.name == "level_1_music").source.isPlaying);
        Assert.True(Shown(p, "PauseMenu"));
        p.Do("click Accessibility");
        // Equality with a one-item array means the accessibility menu opened and every other
        // panel, the pause menu included, was hidden.
        Assert.Equal(new[] { "AccessibilityMenu" }, new[] { "PauseMenu", "AccessibilityMenu", "Bestiary", "OptionsMenu", "ColourWheel",
            "GoToHubCheck", "ExitToMainMenuCheck", "ExitGameCheck" }.Where(n => Shown(p, n)));
        // Stepping back and then forward checks that the two buttons move through the pages in
        // opposite directions.
        p.Do("click Back", "click Bestiary", "click Previous");
        Assert.Equal("Lazy Beetle", p.Get<Image>("Page").sprite.name);
        p.Do("click Next");
        Assert.Equal("Guarana", p.Get<Image>("Page").sprite.name);
        p.Do("click Back", "click Continue");
        Assert.Equal(1f, Time.timeScale);
        // Continue removes the panel, so Find is expected to throw ArgumentException instead of
        // returning it.
        Assert.Throws<System.ArgumentException>(() => p.Find("PauseMenuPanel"));
        p.Do("press Escape");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void EscapeAgainResumesAndExitToTheMainMenuLoadsIt()
    {
        using var p = new Play();
        p.Enter("Level_1");
        p.Do("press Escape", "press Escape");
        Assert.Equal(1f, Time.timeScale);
        // The 0.1 s wait lets the scene load finish. Leaving through the menu must also put
        // timeScale back to 1.
        p.Do("press Escape", "click MainMenu", "click Yes", "wait 0.1");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SaveAndExitSavesWhereSheIsAndQuits()
    {
        using var p = new Play();
        var iris = p.Enter("Level_1");
        iris.numberOfBlueOrbs = 4;
        p.Do("press Escape", "click Exit", "click Yes");
        Assert.Equal(4, SaveSystem.LoadIris("Ann").blueResourceOrbs);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void CheatsToggleInvincibilityIntoTheSaveFillTheOrbsAndJumpToAScene()
    {
        using var p = new Play();
        var iris = p.Enter("Level_1");
        // The checkbox swaps to its Checked state, and the cheat is written straight into the
        // save.
        p.Do("press Escape", "click Accessibility", "click Unchecked");
        Assert.True(iris.isPermanentInvincible);
        Assert.True(p.Find("Checked").activeSelf);
        Assert.True(SaveSystem.LoadIris("Ann").invincibileCheatActive);
        p.Do("click MaxOrbs");
        Assert.Equal(new[] { 10f, 10f, 10f }, new[] { "redResources", "blueResources", "yellowResources" }.Select(b => p.Get<Slider>(b).value));
        p.Do("click \"Jump Level_3\"", "wait 0.1");
        Assert.Equal("Level_3", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(p.Iris.isPermanentInvincible);
        Assert.Equal(10, p.Iris.numberOfYellowOrbs);
    }
}
