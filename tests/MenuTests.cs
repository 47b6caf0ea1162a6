/*
 * Checks the main menu and save handling through the Play host: creating a named game and its save
 * file, the three save slots, loading and deleting a save, volume sliders stored in prefs.txt and
 * read back by a second Play on the same folder, each scene's music, Exit, and SaveSystem called
 * directly. Save files are looked for in p.Dir.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Serializable but not save data; the last test writes one with BinaryFormatter as Eve.data, so
/// LoadIris meets a file holding another type.
/// </summary>
[Serializable]
public class NotASave { public int value = 3; }

public class MenuTests
{
    /// <summary>
    /// Slots are numbered from 1; an empty slot reads New Game.
    /// </summary>
    static string Slot(Play p, int i) => p.Get<Text>($"Game {i}/PlayerName").text;

    [Fact]
    public void NewGameChecksTheNameSavesItAndPlaysTheIntroIntoTheTutorial()
    {
        using var p = new Play();
        // Choosing slot 1 and typing Ann leads to the name check, which shows the name before Yes
        // commits it.
        p.Do("click Start", "click \"Game 1\"", "type PlayerNameInputField Ann", "click Confirm");
        Assert.Equal("Ann", p.Get<Text>("NameCheck/Name").text);
        p.Do("click Yes");
        // Yes writes Ann.data in p.Dir, sets the Game's name and starts the intro, which must hand
        // over to Tutorial_Level within 10 s with the name on Iris.
        Assert.True(File.Exists(Path.Combine(p.Dir, "Ann.data")));
        Assert.Equal("Ann", p.Get<Game>("Game").playerName);
        Assert.Equal("intro_cutscene", SceneManager.GetActiveScene().name);
        p.Do("wait 10");
        Assert.Equal("Tutorial_Level", SceneManager.GetActiveScene().name);
        Assert.Equal("Ann", p.Iris.playerName);
    }

    [Fact]
    public void SavedGamesFillTheSlotsAndOneLoadsIntoTheHub()
    {
        using var p = new Play();
        SaveSystem.CreateNewSave("Ann");
        SaveSystem.CreateNewSave("Bob");
        p.Do("click Start");
        // The two saves may fill slots 1 and 2 in either order, so the names are sorted before
        // comparing; only filled slots have a delete button, and Find throws for slot 3's.
        Assert.Equal(new[] { "Ann", "Bob" }, new[] { Slot(p, 1), Slot(p, 2) }.OrderBy(n => n));
        Assert.Equal("New Game", Slot(p, 3));
        Assert.True(p.Find("Game 2/DeleteSaveButton").activeSelf);
        Assert.Throws<ArgumentException>(() => p.Find("Game 3/DeleteSaveButton"));
        // Whichever name slot 2 holds is the one that must load into hub_world.
        string second = Slot(p, 2);
        p.Do("click \"Game 2\"", "wait 0.1");
        Assert.Equal("hub_world", SceneManager.GetActiveScene().name);
        Assert.Equal(second, p.Iris.playerName);
    }

    [Fact]
    public void DeletingASaveRemovesItsFileAndRebuildsTheSlots()
    {
        using var p = new Play();
        SaveSystem.CreateNewSave("Ann");
        SaveSystem.CreateNewSave("Bob");
        p.Do("click Start");
        string first = Slot(p, 1), other = Slot(p, 2);
        // Deleting asks first through DeleteCheck; after Yes the file is gone and the remaining
        // save moves to slot 1.
        p.Do("click \"Game 1/DeleteSaveButton\"");
        Assert.True(p.Find("DeleteCheck").activeSelf);
        p.Do("click Yes");
        Assert.False(File.Exists(Path.Combine(p.Dir, first + ".data")));
        Assert.Equal(new[] { other, "New Game", "New Game" }, new[] { Slot(p, 1), Slot(p, 2), Slot(p, 3) });
    }

    [Fact]
    public void VolumesAreKeptScaleTheirSoundsAndShowAgainInTheNextRun()
    {
        string dir;
        // A named temporary folder lets a second Play reuse the same prefs.txt; the folder is
        // deleted at the end.
        using (var p = new Play(Path.Combine(Path.GetTempPath(), "iris-tests-" + Guid.NewGuid().ToString("N"))))
        {
            dir = p.Dir;
            var audio = p.Get<AudioManager>("AudioManager");
            Assert.True(audio.sounds.First(s => s.name == "menu_music").source.isPlaying);
            // SFX 0.5 sets Jump_1 to 0.5 while BGM 0.25 sets menu_music to 0.125, so the music
            // plays at half its slider value; the SFX value is saved as effectsVolumePercent.
            p.Do("click Options", "slide SFXslide 0.5", "slide BGMSlider 0.25");
            Assert.Equal(0.5f, audio.sounds.First(s => s.name == "Jump_1").source.volume);
            Assert.Equal(0.125f, audio.sounds.First(s => s.name == "menu_music").source.volume);
            Assert.Contains("effectsVolumePercent=0.5", File.ReadAllText(Path.Combine(dir, "prefs.txt")));
        }
        using (var again = new Play(dir))
        {
            // The new run shows both slider values again and applies the same 0.125 music volume.
            again.Do("click Options");
            Assert.Equal(0.5f, again.Get<Slider>("SFXslide").value);
            Assert.Equal(0.25f, again.Get<Slider>("BGMSlider").value);
            Assert.Equal(0.125f, again.Get<AudioManager>("AudioManager").sounds.First(s => s.name == "menu_music").source.volume);
        }
        Directory.Delete(dir, true);
    }

    [Fact]
    public void EachSceneStartsItsOwnMusic()
    {
        using var p = new Play();
        p.Enter("Level_2");
        var sounds = p.Get<AudioManager>("AudioManager").sounds;
        Assert.True(sounds.First(s => s.name == "level_2_music").source.isPlaying);
        Assert.False(sounds.First(s => s.name == "menu_music").source.isPlaying);
    }

    [Fact]
    public void ExitQuitsTheGame()
    {
        using var p = new Play();
        p.Do("click Exit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ANewSaveIsListedLoadedWithItsDefaultsAndDeleted()
    {
        using var p = new Play();
        SaveSystem.CreateNewSave("Cat");
        // A fresh save is the only name listed and loads with health 100 of 100, red sword level 0
        // and level 1 not cleared; once deleted, nothing is listed and LoadIris gives null.
        Assert.Equal(new[] { "Cat" }, SaveSystem.GetAllSaveNames());
        var data = SaveSystem.LoadIris("Cat");
        Assert.Equal((100, 100, 0, false), (data.currentHealth, data.maxHealth, data.redSwordLevel, data.level1Cleared));
        SaveSystem.DeleteSave("Cat");
        Assert.Empty(SaveSystem.GetAllSaveNames());
        Assert.Null(SaveSystem.LoadIris("Cat"));
    }

    [Fact]
    public void ASaveFileHoldingAnotherTypeIsRefused()
    {
        using var p = new Play();
#pragma warning disable SYSLIB0011
        using (var stream = File.Create(Path.Combine(p.Dir, "Eve.data"))) new BinaryFormatter().Serialize(stream, new NotASave());
#pragma warning restore SYSLIB0011
        // LoadIris must refuse the foreign type with a SerializationException rather than return
        // it.
        Assert.Throws<SerializationException>(() => SaveSystem.LoadIris("Eve"));
    }
}
