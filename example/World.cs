// The level furniture: upgrade station, doors and portals, level end orbs, lever puzzles, colour,
// crumbling and moving platforms, mushrooms, lasers, falling crystals, tutorial popups, the level loader.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Every popup here starts at a tenth of full size in x and y, and each owner that gets one
    /// also sets its maxScale to Vector3.one. The active flag is passed on to Obj and is false by
    /// default.
    /// </summary>
    static GameObject Popup(GameObject parent, string name, bool active = false)
    {
        var g = Obj(name, parent, active: active);
        g.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        return g;
    }

    /// <summary>
    /// Each trigger area for the player is built here: an object at x and y with a box of the given
    /// width and 3 high. EndOrb narrows it to 1 and raises it to y 0.5, and the tutorial zones
    /// widen it to 2 or 4.
    /// </summary>
    static GameObject Zone(string name, float x, float width = 1.5f, float y = 0)
    {
        var g = Obj(name, x: x, y: y);
        Box(g, width, 3, true);
        return g;
    }

    /// <summary>A trigger with a W prompt that hands enter, Interact and exit to its PromptBehaviour.</summary>
    static T Prompted<T>(GameObject zone, Action<T> set = null) where T : PromptBehaviour, new()
    {
        // The behaviour is added before the prompt because the prompt keeps a reference to it.
        // Both popups are made active under the zone, and the portal code later finds the W Prompt
        // one by that name.
        var behaviour = zone.Add(set);
        zone.Add<PopupPromptW>(p => { p.w_instruction = Popup(zone, "W Prompt", true); p.alternatePrompt = Popup(zone, "Alternate Prompt", true); p.promptBehaviour = behaviour; p.maxScale = Vector3.one; });
        return behaviour;
    }

    /// <summary>
    /// open becomes the prompt's isActivated flag. A door built with open false still gets its zone
    /// and prompt, but it starts with isActivated false.
    /// </summary>
    static GameObject Door(string name, float x, string next, bool open = true)
    {
        var door = Zone(name, x);
        Prompted<DoorPrompt>(door, d => { d.nextSceneName = next; d.isActivated = open; });
        return door;
    }

    static void EndOrb(int level, float x)
    {
        var orb = Zone("Level End Orb", x, 1, 0.5f);
        orb.Add<LevelEndOrb>(o => o.levelNumber = level);
        orb.Add<Floater>();
    }

    static void UpgradeStation(float x)
    {
        // An object named HUD and the player bars named redResources, blueResources and
        // yellowResources must already be in the scene. If one is missing, GameObject.Find returns
        // null and the GetComponent call in Bar throws.
        var hud = GameObject.Find("HUD");
        ResourceBar Bar(string colour) => GameObject.Find(colour + "Resources").GetComponent<ResourceBar>();
        var ui = Obj("Upgrade UI", hud, active: false);
        var menu = ui.Add<UpgradeStationMenu>(m =>
        {
            m.UpgradeUI = ui;
            m.playerResourceBarRed = Bar("red"); m.playerResourceBarBlue = Bar("blue"); m.playerResourceBarYellow = Bar("yellow");
            // Each station bar gets its own Slider with maxValue 10. The slider is created before
            // the ResourceBar so that it can be handed to the bar.
            ResourceBar StationBar(string name) { var g = Obj(name, ui); var s = g.Add<Slider>(s => s.maxValue = 10); return g.Add<ResourceBar>(r => r.slider = s); }
            m.upgradeStationResourceBarRed = StationBar("Station Red"); m.upgradeStationResourceBarBlue = StationBar("Station Blue"); m.upgradeStationResourceBarYellow = StationBar("Station Yellow");
            // The signs and the level 2 and 3 markers all start inactive under the Upgrade UI,
            // which is itself inactive.
            m.upgradeSignRed = Obj("Red Sign", ui, active: false); m.upgradeSignBlue = Obj("Blue Sign", ui, active: false); m.upgradeSignYellow = Obj("Yellow Sign", ui, active: false);
            m.upgradeRedLevel2 = Obj("Red Level 2", ui, active: false); m.upgradeRedLevel3 = Obj("Red Level 3", ui, active: false);
            m.upgradeBlueLevel2 = Obj("Blue Level 2", ui, active: false); m.upgradeBlueLevel3 = Obj("Blue Level 3", ui, active: false);
            m.upgradeYellowLevel2 = Obj("Yellow Level 2", ui, active: false); m.upgradeYellowLevel3 = Obj("Yellow Level 3", ui, active: false);
            m.redResourceValueText = Text(ui, "Red Value", ""); m.blueResourceValueText = Text(ui, "Blue Value", ""); m.yellowResourceValueText = Text(ui, "Yellow Value", "");
            m.upgradeButtonRed = Obj("Red Upgrade", ui).Add<Button>(); m.upgradeButtonBlue = Obj("Blue Upgrade", ui).Add<Button>(); m.upgradeButtonYellow = Obj("Yellow Upgrade", ui).Add<Button>();
            m.exitButton = Obj("Exit Station", ui).Add<Button>();
            // The sword upgrade popups hang off the HUD rather than the Upgrade UI, so their
            // active state does not depend on it.
            m.RedSword2UpgradePopup = Popup(hud, "Red Sword 2"); m.RedSword3UpgradePopup = Popup(hud, "Red Sword 3");
            m.BlueSword2UpgradePopup = Popup(hud, "Blue Sword 2"); m.BlueSword3UpgradePopup = Popup(hud, "Blue Sword 3");
            m.YellowSword2UpgradePopup = Popup(hud, "Yellow Sword 2"); m.YellowSword3UpgradePopup = Popup(hud, "Yellow Sword 3");
            m.blurBG = Obj("Blur", hud, active: false);
            m.maxScale = Vector3.one;
        });
        // menu.blurBG is read after Add returns, so the station prompt shares the same Blur object
        // the menu was given. This relies on Add having run the set callback before it returns.
        Prompted<UpgradeStationPrompt>(Zone("Upgrade Station", x), u => { u.upgradeUI = ui; u.blurBG = menu.blurBG; });

        // A second, separate zone sits three units to the left of the station, at x - 3, with its
        // own prompt and UI wired through detectPlayer.
        var shop = Zone("Upgrade Zone", x - 3);
        shop.Add<detectPlayer>(d => { d.w_instruction = Obj("Upgrade Zone Prompt", shop, active: false); d.UpgradeUI = Obj("Upgrade Zone UI", hud, active: false); });
    }

    static void Portals()
    {
        var portals = new GameObject[3];
        // Portal i+1 sits at x 5, 10 and 15 and leads to Level_1, Level_2 and Level_3. Only the
        // first is open with its prompt enabled. Portals 2 and 3 use the alternate prompt and show
        // their broken sign.
        for (int i = 0; i < 3; i++)
        {
            var portal = Door("Portal " + (i + 1), 5 + 5 * i, "Level_" + (i + 1), i == 0);
            portal.GetComponent<PopupPromptW>().useAlternate = i > 0;
            portal.GetComponent<PopupPromptW>().enabled = i == 0;
            portal.Add<PortalOpen>();
            portal.Add<PortalScript>(s => { s.brokenPortalSign = Obj("Broken Sign", portal, active: i > 0); s.portalPopup = Popup(portal, "Portal Popup", true); s.maxScale = Vector3.one; });
            portals[i] = portal;
        }
        Obj("Portal Activation").Add<PortalActivationScript>(a =>
        {
            a.level1Portal = portals[0]; a.level2Portal = portals[1]; a.level3Portal = portals[2];
            // This finds the W Prompt popup that Prompted made under the first portal, so it
            // depends on that exact name.
            a.wPrompt = portals[0].transform.Find("W Prompt").gameObject;
            a.findBlueOrbPrompt = Obj("Find Blue Orb", a.gameObject, active: false);
            a.findRedOrbPrompt = Obj("Find Red Orb", a.gameObject, active: false);
        });
    }

    static void LevelLoader(int buildIndex)
    {
        var hud = GameObject.Find("HUD");
        // The loading screen starts inactive, and its CanvasGroup starts at alpha 0. The Load
        // Level button on the HUD calls LoadLevel with the build index captured here.
        var screen = Obj("Loading Screen", hud, active: false);
        var loader = Obj("Level Loader", hud).Add<LevelLoader>(l =>
        {
            l.loadingScreen = screen;
            l.canvasGroup = screen.Add<CanvasGroup>(c => c.alpha = 0);
            l.slider = Obj("Progress", screen).Add<Slider>();
            l.loadingProgress = Text(screen, "Percent", "");
        });
        Button(hud, "Load Level", () => loader.LoadLevel(buildIndex));
    }

    static GameObject Platform(string name, float x, float y, float width = 3)
    {
        // Platforms go on the Ground layer with a box that is width wide and 0.5 high.
        var g = Obj(name, x: x, y: y, layer: Ground);
        Box(g, width, 0.5f);
        return g;
    }

    static GameObject Lever(string name, string tag, float x)
    {
        var lever = Obj(name, x: x, tag: tag, layer: Levers);
        Box(lever, 0.5f, 1.5f, true);
        // LeverOff is added first, so it is the state the controller starts in. switchOn and
        // switchOff are triggers accepted from any state.
        lever.Add<Animator>(a => a.runtimeAnimatorController = new AnimatorController()
            .State("LeverOff", 0, null, new LeverOff()).State("LeverOn", 0, null, new LeverOn())
            .Transition(null, "LeverOn", "switchOn").Transition(null, "LeverOff", "switchOff"));
        return lever;
    }

    static void LeverPuzzles(float x)
    {
        // The lift starts at x+4, y 2, and the moving platform at x+18, y 2.5. Both get kinematic
        // bodies with moveSpeed 0. The levers at x and x+10 are each handed the platform they
        // control, with the colour strings BLUE and RED.
        var lift = Platform("Lift Platform", x + 4, 2);
        lift.Add<movePlatformUp>(m => { m.PlatformRB = lift.Add<Rigidbody2D>(r => r.bodyType = RigidbodyType2D.Kinematic); m.moveSpeed = 0; });
        Lever("Lever", "Lever", x).Add<LeverBehaviour>(l => { l.LeverColour = "BLUE"; l.puzzlePlatform = lift; });
        var moving = Platform("Moving Platform", x + 18, 2.5f);
        moving.Add<movePlatform>(m => { m.PlatformRB = moving.Add<Rigidbody2D>(r => r.bodyType = RigidbodyType2D.Kinematic); m.moveSpeed = 0; });
        Lever("Red Lever", "RedLever", x + 10).Add<RedLeverBehaviour>(l => { l.LeverColour = "RED"; l.puzzlePlatform = moving; });
        // The tutorial puzzle is given the lift's transform, not the moving platform's.
        Obj("Puzzle 1").Add<TutorialPuzzle1>(p => p.movingPlatform = lift.transform);
    }

    static void Platforms(float x)
    {
        var colour = Platform("Blue Platform", x, 2, 4);
        colour.Add<PlatformDetectPlayer>(p => { p.platformColour = "BLUE"; p.RocksPS = Particles(colour, "Rocks"); });
        var mushroom = Obj("Mushroom", x: x + 10, y: -0.5f, tag: "mushroom", layer: Ground);
        Box(mushroom, 2, 1);
        // Squish lasts 0.3 s and then returns to Idle by itself. While Squish plays, a new squish
        // trigger is not taken, because a from-any transition into the current state is skipped.
        // The trigger stays set and sends the mushroom back into Squish on the first tick after
        // Idle returns.
        mushroom.Add<Animator>(a => a.runtimeAnimatorController = new AnimatorController().State("Idle").State("Squish", 0.3f, "Idle").Transition(null, "Squish", "squish"));
        mushroom.Add<mushroomKnockback>(m => m.knockbackThrust = 20);
        var crumbling = Platform("Crumbling Platform", x + 20, 2);
        // FadeOut and FadeIn are driven by bools, not triggers. Entering FadeOut turns the box
        // collider off, and 0.1 s in it calls PlayCrumbleRocks on the object's behaviours; FadeIn
        // turns the collider back on. A bool left true does not re-enter its own state. If both
        // bools stay true, though, the platform alternates between FadeOut and FadeIn on every
        // tick.
        crumbling.Add<Animator>(a => a.runtimeAnimatorController = new AnimatorController().State("Idle").State("FadeOut").State("FadeIn")
            .Event("FadeOut", 0.1f, "PlayCrumbleRocks")
            .Clip("FadeOut", g => g.GetComponent<BoxCollider2D>().enabled = false).Clip("FadeIn", g => g.GetComponent<BoxCollider2D>().enabled = true)
            .Transition(null, "FadeOut", "FadeOut", true).Transition(null, "FadeIn", "FadeIn", true));
        crumbling.Add<platformCrumble>(c => c.fallingRockPs = Particles(crumbling, "Falling Rocks"));
    }

    static void Hazards(float x)
    {
        var laser = Obj("Laser", x: x, y: 6);
        // The laser is rotated -90 degrees about z. The fire point is its child, so it turns with
        // the laser.
        laser.transform.rotation = Quaternion.Euler(0, 0, -90);
        laser.Add<lazerBeam>(l => { l.lazerFirePoint = Obj("Fire Point", laser).transform; l.m_lineRenderer = laser.Add<LineRenderer>(); l.LazerEffectPS = Particles(laser, "Beam End"); });
        laser.Add<rotateLazer>();
        GameObject Crystal(int i)
        {
            // Each crystal is marked as a prefab, so it stays out of the scene as a template for
            // FallingCrystals. Its body, its 0.5 by 0.5 box and its CrystalHazard with knockback
            // 10 are what copies start from.
            var c = Engine.Prefab(Obj("Crystal " + i));
            c.Add<Rigidbody2D>();
            Box(c, 0.5f, 0.5f);
            c.Add<CrystalHazard>(h => h.knockbackThrust = 10);
            return c;
        }
        var crystals = Obj("Falling Crystals", x: x + 10);
        // The spawn point is made as a child of the crystals object, with y 8.
        crystals.Add<FallingCrystals>(f => { f.Crystal1 = Crystal(1); f.Crystal2 = Crystal(2); f.Crystal3 = Crystal(3); f.Crystal4 = Crystal(4); f.SpawnPoint = Obj("Spawn Point", crystals, y: 8); });
    }

    static void TutorialPopups()
    {
        var hud = GameObject.Find("HUD");
        // The zones sit at x 3, 7 and 16, with widths 2, 2 and 4. Their popups and hints live on
        // the HUD and start inactive.
        Zone("Movement Zone", 3, 2).Add<MovementPopupsGUI>(m => { m.MovementPopup = Popup(hud, "Movement Popup"); m.maxScale = Vector3.one; });
        Zone("Sword Switch Zone", 7, 2).Add<SwordSwitchGUI>(s => { s.MouseScroll = Popup(hud, "Mouse Scroll"); s.maxScale = Vector3.one; });
        Zone("Event Zone", 16, 4).Add<EventZone>(e => e.objects = new[] { Obj("Hint 1", hud, active: false), Obj("Hint 2", hud, active: false) });
    }
}
