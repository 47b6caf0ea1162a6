// The level scenes: the part that the five share (the service locator, Iris, the camera, the HUD, the
// pause and cheat menus, ground, a checkpoint, a save point, spikes, orbs), and each scene's own objects.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.U2D.Animation;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Chooses the follow script Level puts on the camera rig: Horizontal by default, Hub for the
    /// hub world, Vertical for Level 2.
    /// </summary>
    public enum Follow { Horizontal, Hub, Vertical }

    /// <summary>The part every level shares; Iris starts at x = 0 on the ground (top at y = -1).</summary>
    static IrisBase Level(Follow follow = Follow.Horizontal)
    {
        // Set first, since Obj reads depth for every top-level object that follows.
        depth = 933;
        // UIManager shares the ServiceLocator's object, and the AudioManager becomes a child of
        // it.
        var locator = Locator();
        locator.gameObject.Add<UIManager>();
        var audio = Audio(locator.gameObject);

        var ground = Obj("Ground", y: -2, layer: Ground);
        // 400 wide and centred at x = 0, the ground covers x -200 to 200 and y -3 to -1.
        Box(ground, 400, 2);

        var rig = Obj("Camera Rig", y: 1);
        // Only the vertical follow script gets an offset, one unit up.
        if (follow == Follow.Horizontal) rig.Add<FollowPlayerScript>(f => f.smoothSpeed = 0.3f);
        else if (follow == Follow.Hub) rig.Add<hubFollowPlayer>();
        else rig.Add<followPlayerScriptVertical>(f => { f.smoothSpeed = 0.3f; f.offset = new Vector3(0, 1, 0); });
        // The camera is a child of the rig, so it moves with whichever follow script the rig has.
        var camera = Obj("Main Camera", rig, tag: "MainCamera");
        camera.Add<Camera>();
        camera.Add<CameraShake>();
        Obj("Background", y: 2).Add<SpriteRenderer>(r => r.size = new Vector2(40, 12)).gameObject.Add<Parallax>(p => p.parallaxEffect = 0.5f);
        Obj("Background Vertical", y: 2).Add<SpriteRenderer>(r => r.size = new Vector2(40, 30)).gameObject.Add<ParallaxVertical>(p => p.parallaxEffect = 0.3f);

        var hud = Obj("HUD");
        var health = Obj("healthBarHolder", hud, tag: "UI Bar");
        // The Slider is added inside the lambda, on the same object, before IrisHealthBar keeps
        // it. Health runs 0 to 100.
        health.Add<IrisHealthBar>(h => h.slider = health.Add<Slider>(s => s.maxValue = 100));
        // Makes three bars named redResources, blueResources and yellowResources. Each holds 0 to
        // 10, with a Count text starting at "0", and all share the UI Bar tag with the health bar.
        foreach (var colour in new[] { "red", "blue", "yellow" })
        {
            var bar = Obj(colour + "Resources", hud, tag: "UI Bar");
            var slider = bar.Add<Slider>(s => s.maxValue = 10);
            bar.Add<ResourceBar>(r => { r.slider = slider; r.resourceText = Text(bar, "Count", "0"); });
        }
        var ring = Obj("RingOfSwordsNew", hud);
        var swords = ring.Add<SwordRotate>(s => s.ringOfSwords = Obj("Ring", ring));
        var died = Obj("You Died Screen", hud);
        var retry = Obj("Retry", died).Add<RetryButtonScript>();
        // The Retry button calls RetryLevel on the script on its own object.
        retry.gameObject.Add<Button>().onClick.AddListener(retry.RetryLevel);
        Obj("Victory Screen", hud);
        var saved = Obj("GameSavedPopup", hud, active: false);
        // The popup starts inactive at a tenth of full size; the Checkpoint below gets maxScale
        // one.
        saved.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        PauseMenu(hud, audio, locator);

        // Iris is built before EnemyPrefabs; enemies come only after Level returns, once the
        // templates exist.
        var iris = Iris(swords, camera);
        EnemyPrefabs();

        var checkpoint = Obj("Checkpoint", x: 12);
        Box(checkpoint, 1, 3, true);
        Particles(checkpoint, "Sparkles");
        checkpoint.Add<Checkpoint>(c => { c.GameSavedPopup = saved; c.maxScale = Vector3.one; });
        var savePoint = Obj("SavePoint", x: 20, y: -0.5f);
        Box(savePoint, 1, 1);
        savePoint.Add<SavePoint>();
        // Spikes 0.5 tall, centred at -0.75, span y -1 to -0.5 and rest on the ground's top; the
        // save point likewise spans -1 to 0.
        var spikes = Obj("Spikes", x: -10, y: -0.75f);
        Box(spikes, 1, 0.5f);
        spikes.Add<Hazard>(h => h.knockbackThrust = 10);

        // Loose orbs placed in the scene, not templates.
        Orb("RED", 4, 3);
        Orb("BLUE", -4, 3);
        Orb("HEALTH", -6, 3);
        return iris;
    }

    static IrisBase Iris(SwordRotate ring, GameObject camera)
    {
        var g = Obj("Iris", tag: "Player");
        // Run and idle switch on Speed at 0.5; with > on one side and <= on the other, exactly one
        // holds for any value. Dead, attack, roll and hurt are entered on their triggers from any
        // state.
        var animator = g.Add<Animator>(a => a.runtimeAnimatorController = new AnimatorController()
            .State("idle").State("run", 0.6f, "run").State("attack", 0.3f, "idle").State("roll", 0.4f, "idle")
            .State("hurt", 0.3f, "idle").State("dead")
            .Event("run", 0.15f, "PlayWalkSound1").Event("run", 0.45f, "PlayWalkSound2")
            .Event("attack", 0.05f, "StartSlash").Event("attack", 0.25f, "StopSlash")
            .Transition("idle", "run", x => x.GetFloat("Speed") > 0.5f).Transition("run", "idle", x => x.GetFloat("Speed") <= 0.5f)
            .Transition(null, "dead", "Die").Transition(null, "attack", "Attack").Transition(null, "roll", "Rolling")
            .Transition(null, "hurt", "playerHurt"));
        var body = g.Add<Rigidbody2D>(r => r.gravityScale = 3);
        Box(g, 0.8f, 2);
        // The circle's centre at y -0.6 and radius 0.4 put its bottom at -1, level with the 2-tall
        // box's bottom; GroundCheck sits at -0.82, inside that span.
        g.Add<CircleCollider2D>(c => { c.radius = 0.4f; c.offset = new Vector2(0, -0.6f); });
        Obj("Body", g).Add<SpriteRenderer>(r => r.size = new Vector2(1, 2));
        var swordObject = Obj("Sword", g, x: 0.5f);
        var swordSprite = swordObject.Add<SpriteRenderer>();
        var library = g.Add<SpriteLibrary>();
        // Sprites are keyed by (category, label): swordVariants with sword_1 to sword_3.
        for (int i = 1; i <= 3; i++) library.sprites[("swordVariants", "sword_" + i)] = Blank("sword_" + i);

        // IrisBase is added first because each component below keeps a reference to it.
        var iris = g.Add<IrisBase>(b => { b.takeDamageCooldownTime = 1f; b.cameraShaker = camera; });
        var sword = g.Add<IrisSwordComponent>(s =>
        {
            s.irisBase = iris;
            s.swordColourRenderer = swordSprite;
            s.swordResolver = swordObject.Add<SpriteResolver>();
            // These are masks, not indexes: 1 << 11 = 2048 and 1 << 12 = 4096.
            s.enemyLayers = 1 << Enemies;
            s.leverLayer = 1 << Levers;
            s.attackPoint = Obj("AttackPoint", g, x: 1f).transform;
            s.attackRange = 1f;
            s.slashEffect = Obj("SlashEffect", g).Add<TrailRenderer>();
            s.ps = Particles(g, "SwordParticles");
            s.trail = Particles(g, "Trail");
            s.SwordGlow = Particles(g, "SwordGlow");
            s.SwordTrail = Particles(g, "SwordTrail");
        });
        var movement = g.Add<IrisMovementComponent>(m =>
        {
            m.irisBase = iris;
            m.m_JumpForce = 14;
            m.runSpeed = 40;
            m.m_Rigidbody2D = body;
            m.irisSwordComponent = sword;
            m.dust = Particles(g, "Dust");
        });
        // The cast matters: FieldInfo.SetValue doesn't apply the int-to-LayerMask conversion, so a
        // boxed int would throw ArgumentException.
        Set(movement, "m_WhatIsGround", (LayerMask)(1 << Ground));
        Set(movement, "m_GroundCheck", Obj("GroundCheck", g, y: -0.82f).transform);
        g.Add<IrisCollisionsComponent>(c => c.irisBase = iris);
        // Input gets the movement and sword components made above, and the HUD's sword ring.
        g.Add<PlayerInputComponent>(p => { p.irisBase = iris; p.irisMovementComponent = movement; p.irisSwordComponent = sword; p.ringOfSwords = ring; });
        g.Add<IrisGraphicsComponent>(c => c.irisBase = iris);
        g.Add<TimeStop>();
        return iris;
    }

    /// <summary>A private serialized field, set as the scene file would.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);

    static void PauseMenu(GameObject hud, AudioManager audio, ServiceLocator locator)
    {
        var panel = Obj("PauseMenuPanel", hud);
        var pause = panel.Add<PauseMenuScript>();
        pause.pauseMenuBackground = Obj("PauseMenu", panel);
        Button(pause.pauseMenuBackground, "Continue", pause.ContinueButtonPress);
        Button(pause.pauseMenuBackground, "Accessibility", pause.OpenAccessibilityMenu);
        Button(pause.pauseMenuBackground, "Bestiary", pause.OpenBestiary);
        Button(pause.pauseMenuBackground, "Options", pause.OpenOptionsMenu);
        Button(pause.pauseMenuBackground, "ColourWheel", pause.ShowColourWheel);
        Button(pause.pauseMenuBackground, "Hub", pause.CheckToGoToHub);
        Button(pause.pauseMenuBackground, "MainMenu", pause.CheckToMainMenu);
        Button(pause.pauseMenuBackground, "Exit", pause.CheckToExitGame);

        pause.accessibilityMenuBackground = Obj("AccessibilityMenu", panel);
        var cheats = pause.accessibilityMenuBackground.Add<CheatMenu>();
        // Both invincibility buttons call the same SetIrisInvincible.
        cheats.uncheckedInvincibilityButton = Button(pause.accessibilityMenuBackground, "Unchecked", cheats.SetIrisInvincible).gameObject;
        cheats.checkedInvincibilityButton = Button(pause.accessibilityMenuBackground, "Checked", cheats.SetIrisInvincible).gameObject;
        Button(pause.accessibilityMenuBackground, "MaxOrbs", cheats.SetMaxResources);
        // The foreach variable is new on each pass, so each lambda captures its own scene name.
        foreach (var scene in new[] { "Tutorial_Level", "hub_world", "Level_1", "Level_2", "Level_3" })
            Button(pause.accessibilityMenuBackground, "Jump " + scene, () => cheats.JumpToScene(scene));

        pause.bestiary = Obj("Bestiary", panel);
        var page = Obj("Page", pause.bestiary).Add<Image>();
        var bestiary = pause.bestiary.Add<BestiaryScript>(b =>
        {
            b.bestiaryImage = page;
            // One page per enemy, in this order, each a blank sprite named after the enemy.
            b.pages = new[] { "Guarana", "Hawthorn", "Rungia", "Lazy Beetle" }.Select(n => new BestiaryPage { bestiaryImage = Blank(n) }).ToArray();
        });
        Button(pause.bestiary, "Next", bestiary.NextPage);
        Button(pause.bestiary, "Previous", bestiary.PreviousPage);

        pause.optionsMenu = Obj("OptionsMenu", panel);
        Sliders(pause.optionsMenu, audio);
        pause.colourWheel = Obj("ColourWheel", panel);
        pause.goToHubCheck = Obj("GoToHubCheck", panel);
        // This Yes loads hub_world directly through the locator's scene manager, not through
        // PauseMenuScript.
        Button(pause.goToHubCheck, "Yes", () => locator.GetSceneManager().LoadScene("hub_world"));
        pause.exitToMainMenuCheck = Obj("ExitToMainMenuCheck", panel);
        Button(pause.exitToMainMenuCheck, "Yes", pause.GoToMainMenu);
        pause.exitGameCheck = Obj("ExitGameCheck", panel);
        Button(pause.exitGameCheck, "Yes", pause.SaveAndExitButtonPress);
        // Every sub-panel gets a Back button that calls OpenPauseMenu.
        foreach (var back in new[] { pause.accessibilityMenuBackground, pause.bestiary, pause.optionsMenu, pause.colourWheel,
                     pause.goToHubCheck, pause.exitToMainMenuCheck, pause.exitGameCheck })
            Button(back, "Back", pause.OpenPauseMenu);
    }

    static GameObject Orb(string type, float x, float y, bool prefab = false)
    {
        // The type picks the name: HEALTH becomes HealthDrop, and any other type X becomes "X
        // Orb". Only HEALTH heals, by 25.
        var g = Obj(type == "HEALTH" ? "HealthDrop" : type + " Orb", x: x, y: y);
        g.Add<CircleCollider2D>(c => { c.radius = 1f; c.isTrigger = true; });
        g.Add<SpriteRenderer>();
        g.Add<Resource>(r => { r.type = type; r.amountHealed = type == "HEALTH" ? 25 : 0; });
        return prefab ? Engine.Prefab(g) : g;
    }

    // ------------------------------------------------------------------ the five level scenes
    static void TutorialLevel()
    {
        // Level comes first in every level scene: it sets depth to 933 and fills the enemy
        // templates that the builders need.
        Level();
        TutorialPopups();
        Door("Door", 30, "hub_world");
        LeverPuzzles(50);
        Platforms(75);
        EndOrb(0, 110);
    }

    static void HubWorld()
    {
        Level(Follow.Hub);
        UpgradeStation(-5);
        Portals();
        LevelLoader(5); // Level_1 in the build order
    }

    static void Level1()
    {
        Level();
        Guarana(50);
        // Entrance at 65, exit at 95, spawner at 80.
        Rooms(65, 95);
        EndOrb(1, 110);
        var zone = Obj("Blocked Level Zone", x: -25);
        Box(zone, 2, 6, true);
        // The zone spans x -26 to -24, and the wall, one unit wide at -27, stands just beyond it.
        zone.Add<BlockedLevelZone>(z => { z.levelNeeded = 1; z.obstacle = Wall("Level Wall", -27); });
    }

    static void Level2()
    {
        Level(Follow.Vertical);
        Hawthorn(45);
        Rungia(-30, 2);
        ExplodingRungia(-50, 2);
        EndOrb(2, 60);
    }

    static void Level3()
    {
        Level();
        // One kill is required; the wall stands at x = -40, past the beetle at -30.
        var blocked = Obj("Blocked Room").Add<BlockedEnemyRoom>(b => { b.numberOfEnemiesToKill = 1; b.obstacle = Wall("Room Wall", -40); });
        // The beetle's Enemy is linked to the room whose count it feeds.
        LazyBeetle(-30).GetComponent<Enemy>().blockedRoom = blocked;
        Hazards(25);
        EndOrb(3, 50);
    }
    static void OutroCutscene()
    {
        Level();
        Door("End Door", 5, "end");
    }
}
