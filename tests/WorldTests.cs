/*
 * Plays the hub, the tutorial and later levels to check world objects: the upgrade station and
 * upgrade zone, portals and how they unlock, the ending door, level-end orbs and cutscenes, levers
 * and their platforms, colour, crumbling and bouncing platforms, the laser, falling crystals,
 * tutorial popups and the level loader. Most tests place the player with Play.Put at a fixed x and
 * y and then wait, so their numbers are tied to where each object sits in its scene. Results are
 * read from transforms, animator states, UI text and sliders, the active scene and the save.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Relies on the implicit bool of the object GameObject.Find returns, so an object that is not
    /// found counts as not shown.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name);

    [Fact]
    public void TheUpgradeStationSellsTheNextSwordLevelForAFullBarAndSavesOnLeaving()
    {
        using var p = new Play();
        var iris = p.Enter();
        // Full resources give 10 red. Blue and yellow are set to 4, and the blue bar is updated by
        // hand so that the station shows 4/10.
        iris.SetMaxResources();
        iris.numberOfBlueOrbs = iris.numberOfYellowOrbs = 4;
        p.Get<ResourceBar>("blueResources").SetResourceValue(4);
        // Walking left and then standing for three seconds lets the W prompt grow to full size
        // before Interact.
        p.Do("hold Horizontal -1", "wait 0.5", "hold Horizontal 0", "wait 3");
        Assert.Equal(Vector3.one, p.Find("Upgrade Station/W Prompt").transform.localScale);
        p.Do("press Interact");
        Assert.Equal(("10/10", "4/10"), (p.Get<Text>("Red Value").text, p.Get<Text>("Blue Value").text));
        // With red at 10/10 and blue at 4/10, only the red upgrade is affordable, so only its sign
        // shows and there is no level 2 icon yet.
        Assert.True(Shown("Red Sign") && !Shown("Blue Sign") && !Shown("Red Level 2"));
        p.Do("click \"Red Upgrade\"");
        // Buying costs the whole bar: the level goes from 0 to 1 and red orbs from 10 to 0, and
        // the upgrade animation shows the new sword with a blur.
        Assert.Equal((1, 0), (iris.redSwordLevel, iris.numberOfRedOrbs));
        Assert.Equal(("0/10", 0f), (p.Get<Text>("Red Value").text, p.Get<Slider>("redResources").value));
        Assert.True(Shown("Red Level 2") && Shown("Red Sword 2") && Shown("Blur"));
        // A second click with an empty bar buys nothing. Holding right during the animation must
        // leave her at about x -4.
        p.Do("click \"Red Upgrade\"", "hold Horizontal 1", "wait 1");
        Assert.Equal(1, iris.redSwordLevel);
        Assert.Equal(-4f, iris.transform.position.x, 0);
        // Seven seconds is enough for the animation to end and hide the sword and the blur.
        p.Do("hold Horizontal 0", "wait 7");
        Assert.False(Shown("Red Sword 2") || Shown("Blur"));
        p.Do("click \"Exit Station\"");
        Assert.False(Shown("Upgrade UI"));
        // Walking off after the station is closed saves the new level.
        p.Do("hold Horizontal 1", "wait 0.5");
        Assert.Equal(1, SaveSystem.LoadIris("Ann").redSwordLevel);
    }

    [Fact]
    public void TheUpgradeStationWiresAnUpgradeOnceOverVisitsAndSellsNoneForAMaxedSword()
    {
        using var p = new Play();
        var iris = p.Enter();
        iris.SetMaxResources();
        iris.yellowSwordLevel = 2;
        // One visit walks away and back, so the station is left and entered again before Interact.
        string[] visit = { "hold Horizontal 1", "wait 0.5", "hold Horizontal -1", "wait 0.5", "hold Horizontal 0", "wait 1", "press Interact" };
        p.Do("hold Horizontal -1", "wait 0.5", "hold Horizontal 0", "wait 1");
        p.Do(visit);
        // A single Hello from blue line after two entries shows that the click handler is wired
        // once, not again on each entry. Yellow at level 2 with a full bar is not bought, so
        // yellow orbs stay at 10.
        p.Do("click \"Blue Upgrade\"", "click \"Yellow Upgrade\"");
        Assert.Single(p.Output.ToString().Split('\n'), l => l.StartsWith("Hello from blue"));
        Assert.Equal((1, 10), (iris.blueSwordLevel, iris.numberOfYellowOrbs));
        iris.blueSwordLevel = 2;
        iris.SetMaxResources();
        // Seven seconds clear the earlier upgrade animation before the next visit.
        p.Do("wait 7");
        p.Do(visit);
        p.Do("click \"Blue Upgrade\"");
        // Blue at level 2 is also not sold, so level 2 is the top: the level stays 2 and the orbs
        // stay 10.
        Assert.Equal((2, 10), (iris.blueSwordLevel, iris.numberOfBlueOrbs));
        Assert.False(Shown("Blue Sword 3"));
    }

    [Fact]
    public void APortalSavesOnEntryAndLoadsItsLevelOnceOnInteract()
    {
        using var p = new Play();
        var iris = p.Enter();
        iris.irisCurrentHealth = 50;
        iris.numberOfYellowOrbs = 2;
        // Stepping onto the portal saves on entry, so the 2 yellow orbs reach the save before
        // Interact. Interact then saves health back at 100 from 50, and the level loads a moment
        // later.
        p.Do("hold Horizontal 1", "wait 0.6", "hold Horizontal 0");
        Assert.Equal(2, SaveSystem.LoadIris("Ann").yellowResourceOrbs);
        p.Do("wait 0.3", "press Interact");
        Assert.Equal(100, SaveSystem.LoadIris("Ann").currentHealth);
        p.Do("wait 0.1");
        Assert.Equal("Level_1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HubPortalsOpenByTheLevelsCleared()
    {
        using var p = new Play();
        p.Enter();
        Assert.False(p.Get<DoorPrompt>("Portal 2").isActivated);
        // Clearing level 1, saving and reloading the hub should open portal 2 only. Portal 3 stays
        // locked, portal 2's broken sign hides and its W prompt is enabled.
        p.Iris.ClearLevel(1);
        SaveSystem.SaveIris(p.Iris);
        SceneManager.LoadScene("hub_world");
        p.Do("wait 0.1");
        Assert.True(p.Get<DoorPrompt>("Portal 2").isActivated);
        Assert.False(p.Get<DoorPrompt>("Portal 3").isActivated);
        Assert.False(p.Find("Portal 2").transform.Find("Broken Sign").gameObject.activeSelf);
        Assert.True(p.Get<PopupPromptW>("Portal 2").enabled);
    }

    [Fact]
    public void TheEndDoorClearsTheLastLevelShowsVictoryAndQuits()
    {
        using var p = new Play();
        var iris = p.Enter("outro_cutscene");
        // The door is a 0.6 s walk to the right. Interact there clears level 3 and shows the
        // victory screen, and the quit request comes between 4 and 5.1 seconds later.
        p.Do("hold Horizontal 1", "wait 0.6", "hold Horizontal 0", "press Interact");
        Assert.True(iris.level3Cleared);
        Assert.True(Shown("Victory Screen"));
        p.Do("wait 4");
        Assert.False(Engine.QuitRequested);
        p.Do("wait 1.1");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ALevelEndOrbClearsTheLevelSavesAndItsCutsceneLeadsToTheHub()
    {
        using var p = new Play();
        var iris = p.Enter("Level_2");
        // From x 58, half a second of running reaches the level-end orb. The save must then show
        // level 2 cleared with the cutscene active, and after 5.1 s the cutscene hands over to the
        // hub.
        Play.Put(iris.gameObject, 58);
        p.Do("hold Horizontal 1", "wait 0.5");
        Assert.True(SaveSystem.LoadIris("Ann").level2Cleared);
        Assert.Equal("level2_end_cutscene", SceneManager.GetActiveScene().name);
        p.Do("wait 5.1");
        Assert.Equal("hub_world", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ALeverOfTheSwordColourMovesItsPlatformForTheCooldownAndThePlatformCarriesHer()
    {
        using var p = new Play();
        var iris = p.Enter("Tutorial_Level");
        var lift = p.Find("Lift Platform").transform;
        Play.Put(iris.gameObject, 48.8f);
        // A hit with the starting sword leaves the lever off and the lift still. After one right
        // switch, a hit turns the lever on.
        p.Do("wait 0.3", "press SwordAttack");
        Assert.Equal("LeverOff", p.Get<Animator>("Lever").CurrentState);
        Assert.Equal(0f, lift.GetComponent<movePlatformUp>().moveSpeed);
        p.Do("wait 0.3", "press SwitchSwordRight", "wait 0.5", "press SwordAttack", "wait 0.1");
        Assert.Equal("LeverOn", p.Get<Animator>("Lever").CurrentState);
        // Set down on the lift, she becomes its child and rides 1.25 above its position. About two
        // seconds after the hit the lever turns off and the lift stops.
        Play.Put(iris.gameObject, 54, 3.3f);
        p.Do("wait 1");
        Assert.Equal(lift, iris.transform.parent);
        Assert.Equal(lift.position.y + 1.25f, iris.transform.position.y, 1);
        p.Do("wait 1");
        Assert.Equal("LeverOff", p.Get<Animator>("Lever").CurrentState);
        float y = lift.position.y;
        p.Do("wait 0.5");
        Assert.Equal(y, lift.position.y, 2);
        // Walking off the lift clears her parent again.
        p.Do("hold Horizontal 1", "wait 1", "hold Horizontal 0");
        Assert.Null(iris.transform.parent);
    }

    [Fact]
    public void ARedLeverMovesItsPlatformSideways()
    {
        using var p = new Play();
        var iris = p.Enter("Tutorial_Level");
        var platform = p.Find("Moving Platform").transform;
        Play.Put(iris.gameObject, 58.8f);
        // The starting sword works this red lever. Within a second the platform is between x 70.3
        // and 70.8, and by 2.5 s it has stopped.
        p.Do("wait 0.3", "press SwordAttack", "wait 1");
        Assert.InRange(platform.position.x, 70.3f, 70.8f);
        p.Do("wait 1.5");
        float x = platform.position.x;
        p.Do("wait 0.5");
        Assert.Equal(x, platform.position.x, 2);
    }

    [Fact]
    public void AColourPlatformHoldsHerOnlyWhileHerSwordMatches()
    {
        using var p = new Play();
        var iris = p.Enter("Tutorial_Level");
        // Dropped at x 75 from y 4 with a sword that does not match, she falls through to y 0
        // while the rock particles play. After one right switch, the same drop leaves her standing
        // at 3.25.
        Play.Put(iris.gameObject, 75, 4);
        p.Do("wait 1");
        Assert.Equal(0f, iris.transform.position.y, 1);
        Assert.True(p.Get<ParticleSystem>("Blue Platform/Rocks").isPlaying);
        p.Do("press SwitchSwordRight", "wait 1");
        Play.Put(iris.gameObject, 75, 4);
        p.Do("wait 1");
        Assert.Equal(3.25f, iris.transform.position.y, 1);
    }

    [Fact]
    public void ACrumblingPlatformFadesWithAShakeAndComesBack()
    {
        using var p = new Play();
        var iris = p.Enter("Tutorial_Level");
        var animator = p.Get<Animator>("Crumbling Platform");
        // After 1.3 s on the crumbling platform it starts FadeOut with the rocks sound and a
        // sideways shake. 0.3 s later it is back at x 95 and y 2, rocks fall and she has dropped
        // below 2. Two seconds after that it fades in with its collider enabled.
        Play.Put(iris.gameObject, 95, 3.5f);
        p.Do("wait 1.3");
        Assert.Equal("FadeOut", animator.CurrentState);
        Assert.True(p.Playing("rocks_falling_1"));
        Assert.NotEqual(95f, animator.transform.position.x);
        p.Do("wait 0.3");
        Assert.Equal(new Vector3(95, 2, 933), animator.transform.position);
        Assert.True(p.Get<ParticleSystem>("Crumbling Platform/Falling Rocks").isPlaying);
        Assert.True(iris.transform.position.y < 2f);
        p.Do("wait 2");
        Assert.Equal("FadeIn", animator.CurrentState);
        Assert.True(animator.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void AMushroomBouncesALandingButNotAStep()
    {
        using var p = new Play();
        var iris = p.Enter("Tutorial_Level");
        var movement = p.Get<IrisMovementComponent>("Iris");
        Play.Put(iris.gameObject, 82);
        // Walking onto the mushroom keeps her below 0.5, so a step gives no bounce. Landing on it
        // from y 3 pushes her up faster than 5, restores canJump and plays the bounce sound.
        p.Do("wait 0.3", "hold Horizontal 1", "wait 0.5");
        Assert.True(iris.transform.position.y < 0.5f);
        p.Do("hold Horizontal 0");
        Play.Put(iris.gameObject, 85, 3);
        movement.canJump = false;
        p.Do("wait 0.5");
        Assert.True(iris.GetComponent<Rigidbody2D>().velocity.y > 5f);
        Assert.True(movement.canJump);
        Assert.True(p.Playing("mushroom_jump"));
    }

    [Fact]
    public void TheLaserStopsAtTheFirstColliderBurnsHerAndTurns()
    {
        using var p = new Play();
        var iris = p.Enter("Level_3");
        var line = p.Get<LineRenderer>("Laser");
        // Pointing down, the beam ends near y -1. Turned to -90 degrees with her at x 25.1, one
        // 0.05 s tick burns her from 100 to 95 and the beam ends at y 1.
        Assert.Equal(-1f, line.GetPosition(1).y, 1);
        line.transform.rotation = Quaternion.Euler(0, 0, -90);
        Play.Put(iris.gameObject, 25.1f);
        p.Do("wait 0.05");
        Assert.Equal(95, iris.irisCurrentHealth);
        Assert.Equal(1f, line.GetPosition(1).y, 1);
        Assert.True(p.Playing("Iris_burn"));
        p.Do("wait 0.5");
        // The laser keeps turning by itself: from -90, which reads as 270, it passes 270.5 within
        // half a second.
        Assert.True(p.Get<Transform>("Laser").eulerAngles.z > 270.5f);
        line.transform.rotation = Quaternion.Euler(0, 0, 90);
        p.Do("wait 0.05");
        // Pointed up at 90 degrees, the beam's end point lands far above, at about y 105 to 107.
        Assert.InRange(line.GetPosition(1).x, 23f, 27f);
        Assert.InRange(line.GetPosition(1).y, 105f, 107f);
    }

    [Fact]
    public void CrystalsFallHurtAndKnockHerUpAndVanish()
    {
        using var p = new Play();
        var iris = p.Enter("Level_3");
        p.Do("wait 0.7");
        // The first root named Crystal is taken after 0.7 s. Two seconds later the reference
        // converts to false, which means the crystal was destroyed.
        var crystal = Engine.SceneRoots().First(g => g.name.StartsWith("Crystal"));
        p.Do("wait 2");
        Assert.False(crystal);
        Play.Put(iris.gameObject, 35);
        // At x 35, a crystal is expected to hit her within 2 s, costing 25 health and knocking her
        // upward.
        for (int i = 0; i < 40 && iris.irisCurrentHealth == 100; i++) p.Do("wait 0.05");
        Assert.Equal(75, iris.irisCurrentHealth);
        Assert.True(iris.GetComponent<Rigidbody2D>().velocity.y > 0);
    }

    [Fact]
    public void TutorialPopupsGrowAndEventZonesShowTheirObjectsWhileSheIsInside()
    {
        using var p = new Play();
        var iris = p.Enter("Tutorial_Level");
        // Popups grow to full scale while she is near and shrink back to 0.1 once she leaves.
        // Event zones show their hints only while she is inside, as the checks at x 16 and x 22
        // show.
        p.Do("hold Horizontal 1", "wait 0.4", "hold Horizontal 0", "wait 3");
        Assert.Equal(Vector3.one, p.Find("Movement Popup").transform.localScale);
        Play.Put(iris.gameObject, 7);
        p.Do("wait 3");
        Assert.Equal(Vector3.one, p.Find("Mouse Scroll").transform.localScale);
        Play.Put(iris.gameObject, 10);
        p.Do("wait 3");
        Assert.Equal(new Vector3(0.1f, 0.1f, 1), p.Find("Mouse Scroll").transform.localScale);
        Play.Put(iris.gameObject, 16);
        p.Do("wait 0.1");
        Assert.True(Shown("Hint 1") && Shown("Hint 2"));
        Play.Put(iris.gameObject, 22);
        p.Do("wait 0.1");
        Assert.False(Shown("Hint 1"));
    }

    [Fact]
    public void TheUpgradeZoneOpensItsUiOnW()
    {
        using var p = new Play();
        var iris = p.Enter();
        // At x -8 the zone shows its prompt, and pressing W opens its UI.
        Play.Put(iris.gameObject, -8);
        p.Do("wait 0.1");
        Assert.True(Shown("Upgrade Zone Prompt"));
        p.Do("press W");
        Assert.True(Shown("Upgrade Zone UI"));
    }

    [Fact]
    public void TheLevelLoaderShowsProgressWhileTheSceneLoads()
    {
        using var p = new Play();
        p.Enter();
        // Straight after the click, the loader shows 33% and a slider of 0.333 with the screen
        // visible. The level is active 0.1 s later.
        p.Do("click \"Load Level\"");
        Assert.True(Shown("Loading Screen"));
        Assert.Equal("33%", p.Get<Text>("Percent").text);
        Assert.Equal(0.333f, p.Get<Slider>("Progress").value, 2);
        Assert.True(p.Get<CanvasGroup>("Loading Screen").alpha > 0);
        p.Do("wait 0.1");
        Assert.Equal("Level_1", SceneManager.GetActiveScene().name);
    }
}
