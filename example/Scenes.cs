// The scenes of the game, as code: they stand in for the scene files that were never committed. Each
// holds the objects, names, tags, layers, components, field values and button calls that the scripts
// look up; sprites and sound clips are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Experimental.U2D.Animation;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Layer indexes, shifted into masks where they are used (Iris's sword and ground check).
    /// </summary>
    public const int Ground = 9, Enemies = 11, Levers = 12;
    /// <summary>The depth of a scene's top objects; the levels lie at 933, where a Hawthorn's shots fly (Projectile).</summary>
    static float depth;

    /// <summary>
    /// Names that Audio turns into sounds: Music is tagged background, Effects effect.
    /// </summary>
    static readonly string[] Music = { "menu_music", "tutorial_music", "hub_ambience", "level_1_music", "level_2_music", "level_3_music" };
    static readonly string[] Effects = { "Cloth", "Guarana_Groan_1", "Guarana_Groan_2", "Guarana_Groan_3", "Impact_ineffective",
        "Iris_burn", "Iris_damage", "Iris_jump_sound_1", "Iris_jump_sound_2", "Jump_1", "Jump_2", "Portal_sound", "Resource_pickup",
        "Sword_Swing_1", "Sword_Swing_2", "Sword_Switch_1", "Sword_Switch_2", "Sword_Switch_3", "Sword_impact", "Sword_impact_2",
        "Sword_impact_3", "Walking_Forest_1", "Walking_Forest_2", "checkpoint_sound", "dodge_roll", "dodge_roll_2", "hawthorn_appear",
        "hawthorn_damaged", "hawthorn_growl", "hawthorn_projectile", "hawthorn_rolling", "hurt_1", "hurt_2", "hurt_3", "iris_death",
        "iris_hit_ground", "lever_off", "lever_on", "menu_click_1", "menu_click_2", "mushroom_jump", "rocks_falling_1", "rungia_explode",
        "rungia_flying", "sword_upgrade", "upgrade_sound" };

    /// <summary>Every scene in build order, and the project's layers.</summary>
    public static void Register()
    {
        // Layers are defined before any scene is registered.
        LayerMask.DefineLayer(Ground, "Ground");
        LayerMask.DefineLayer(Enemies, "Enemies");
        LayerMask.DefineLayer(Levers, "Levers");
        // Registration order is build order: Main Menu 0, intro_cutscene 1, Tutorial_Level 2,
        // tutorial_end_cutscene 3, hub_world 4, Level_1 5, which is the index the hub's
        // LevelLoader(5) passes.
        Engine.RegisterScene("Main Menu", MainMenuScene);
        Engine.RegisterScene("intro_cutscene", IntroCutscene);
        Engine.RegisterScene("Tutorial_Level", TutorialLevel);
        // The three end cutscenes share Cutscene and all name hub_world as next.
        Engine.RegisterScene("tutorial_end_cutscene", () => Cutscene("hub_world"));
        Engine.RegisterScene("hub_world", HubWorld);
        Engine.RegisterScene("Level_1", Level1);
        Engine.RegisterScene("level1_end_cutscene", () => Cutscene("hub_world"));
        Engine.RegisterScene("Level_2", Level2);
        Engine.RegisterScene("level2_end_cutscene", () => Cutscene("hub_world"));
        Engine.RegisterScene("Level_3", Level3);
        Engine.RegisterScene("outro_cutscene", OutroCutscene);
    }

    // ------------------------------------------------------------------ helpers
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", int layer = 0, bool active = true)
    {
        var g = new GameObject(name) { tag = tag, layer = layer };
        // worldPositionStays is false, so the x and y set below are local to the parent.
        if (parent != null) g.transform.SetParent(parent.transform, false);
        // Top-level objects get the current depth as z; children get local z 0 and so share their
        // parent's depth.
        g.transform.localPosition = new Vector3(x, y, parent == null ? depth : 0);
        // Activation is set last, after tag, layer, parent and position; active: false leaves the
        // object inactive, as with GameSavedPopup.
        g.SetActive(active);
        return g;
    }

    static T Add<T>(this GameObject g, Action<T> set = null) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        // set runs before the component is returned, so the lambda's values are in place before
        // the caller's next line.
        set?.Invoke(c);
        return c;
    }

    static Button Button(GameObject parent, string name, UnityAction click, bool active = true)
    {
        var b = Obj(name, parent, active: active).Add<Button>();
        b.onClick.AddListener(click);
        return b;
    }

    static Text Text(GameObject parent, string name, string text) => Obj(name, parent).Add<Text>(t => t.text = text);

    static Slider Slider(GameObject parent, string name, float min, float max, string tag = "Untagged")
    {
        var s = Obj(name, parent, tag: tag).Add<Slider>();
        s.maxValue = max;
        s.minValue = min;
        return s;
    }

    static BoxCollider2D Box(GameObject g, float w, float h, bool trigger = false) => g.Add<BoxCollider2D>(b => { b.size = new Vector2(w, h); b.isTrigger = trigger; });

    static ParticleSystem Particles(GameObject parent, string name) => Obj(name, parent).Add<ParticleSystem>();

    static Sprite Blank(string name) => new Sprite { name = name };

    /// <summary>The AudioManager with every sound: music tagged "background", the rest "effect", blank clips.</summary>
    static AudioManager Audio(GameObject parent)
    {
        // Music clips are 44100 × 120 samples at 44100 Hz, which is 120 s; effect clips are 22050
        // samples, half a second. All are mono. Music plays at volume 0.5, effects at 1.
        var sounds = Music.Select(n => new Sound { name = n, tag = "background", volume = 0.5f, pitch = 1, clip = AudioClip.Create(n, 44100 * 120, 1, 44100, false) })
            .Concat(Effects.Select(n => new Sound { name = n, tag = "effect", volume = 1, pitch = 1, clip = AudioClip.Create(n, 22050, 1, 44100, false) }));
        // With a null parent the AudioManager is top-level, as in the menu and cutscenes.
        return Obj("AudioManager", parent).Add<AudioManager>(a => a.sounds = sounds.ToArray());
    }

    static ServiceLocator Locator()
    {
        // Tagged ServiceLocator, with a SceneManagerScript on the same object.
        var g = Obj("ServiceLocator", tag: "ServiceLocator");
        g.Add<SceneManagerScript>();
        return g.Add<ServiceLocator>();
    }

    // ------------------------------------------------------------------ menu and cutscenes
    static void MainMenuScene()
    {
        // Menu and cutscenes put top-level objects at z 0, unlike the levels.
        depth = 0;
        var game = Obj("Game");
        // Game and a SceneManagerScript share one object; Locator then adds a second
        // SceneManagerScript on its own object.
        game.Add<Game>();
        game.Add<SceneManagerScript>();
        Locator();
        Obj("Main Camera", tag: "MainCamera").Add<Camera>();
        var audio = Audio(null);

        var canvas = Obj("Main Menu UI Canvas");
        var menu = canvas.Add<MainMenu>();
        var main = Obj("Main Screen", canvas);
        Button(main, "Start", menu.ShowStartGameScreen);
        Button(main, "Options", menu.ShowOptionsScreen);
        Button(main, "Exit", menu.ExitGame);

        var start = Obj("Start Game Menu", canvas);
        for (int i = 1; i <= 3; i++)
        {
            var slot = Obj("Game " + i, start);
            // The slot's own Button calls HandleClick on a CreateOrLoadGameButton added to the
            // same slot; the inner Add runs before AddListener.
            slot.Add<Button>().onClick.AddListener(slot.Add<CreateOrLoadGameButton>().HandleClick);
            var playerName = Text(slot, "PlayerName", "New Game");
            // playerName is declared inside the loop, so each Delete button passes its own slot's
            // text.
            Button(slot, "DeleteSaveButton", () => menu.CheckDeleteSave(playerName));
        }
        Button(start, "Back", menu.ShowMainScreen);

        var options = Obj("Options Menu", canvas);
        Sliders(options, audio);
        Button(options, "Back", menu.ShowMainScreen);

        var input = Obj("PlayerNameInputField", canvas);
        var field = input.Add<InputField>();
        // Confirm passes the input field itself to CheckName.
        Button(input, "Confirm", () => menu.CheckName(field));
        Button(input, "Back", menu.ShowStartGameScreen);

        var nameCheck = Obj("NameCheck", canvas);
        Text(nameCheck, "Name", "");
        Button(nameCheck, "Yes", menu.StartNewGame);
        Button(nameCheck, "No", menu.ShowPlayerNameInput);

        var deleteCheck = Obj("DeleteCheck", canvas);
        Button(deleteCheck, "Yes", menu.DeleteGame);
        Button(deleteCheck, "No", menu.ShowStartGameScreen);
    }

    /// <summary>The two volume sliders; setSliderValue shows the kept values when the panel first shows.</summary>
    static void Sliders(GameObject panel, AudioManager audio)
    {
        panel.Add<setSliderValue>();
        // Both sliders run from 0.0001 to 1 and send each change to the AudioManager.
        Slider(panel, "SFXslide", 0.0001f, 1).onValueChanged.AddListener(audio.SetEffectsVolumePercent);
        Slider(panel, "BGMSlider", 0.0001f, 1).onValueChanged.AddListener(audio.SetBackgroundMusicVolumePercent);
    }

    static void Cutscene(string next, float seconds = 5f)
    {
        depth = 0;
        Locator();
        Audio(null);
        Obj("Main Camera", tag: "MainCamera").Add<Camera>();
        // LoadNext holds the next scene's name and the time; the intro passes 9 seconds, the
        // others use the default 5.
        Obj("LoadNext").Add<LoadNext>(l => { l.nextSceneName = next; l.timeToLoad = seconds; });
    }

    static void IntroCutscene()
    {
        Cutscene("Tutorial_Level", 9f);
        // GameObject.Find finds the camera Cutscene just made, the only Main Camera in this scene.
        GameObject.Find("Main Camera").Add<CameraShakeIntro>();
        Obj("Spaceship", x: -20, y: 15).Add<SpriteRenderer>(r => r.sprite = Blank("spaceship")).gameObject.Add<spaceshipFall>();
    }
}
