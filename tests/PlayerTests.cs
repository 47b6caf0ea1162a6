/*
 * Drives the player character with held axes and button presses and checks running, jumping,
 * rolling, sword switching, orb pickup, damage, death and checkpoints. The checks read the
 * Rigidbody2D, the transform, animator flags, UI sliders and the save. Each wait is in game
 * seconds, so every threshold is tied to the speeds, cooldowns and object positions the scene
 * sets. The loops that wait in small steps stop as soon as the expected event happens, so the
 * checks after them see the moment right after it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    static Rigidbody2D Body(Play p) => p.Get<Rigidbody2D>("Iris");

    [Fact]
    public void SheRunsAndTurnsOutsideTheDeadZoneAndTheCameraAndBackgroundFollow()
    {
        using var p = new Play();
        var iris = p.Enter("Level_1");
        float background = p.Find("Background").transform.position.x;
        p.Do("hold Horizontal 1", "wait 1");
        Assert.InRange(iris.transform.position.x, 6f, 9f);
        Assert.True(iris.transform.localScale.x > 0);
        Assert.True(p.Find("Camera Rig").transform.position.x > 4f);
        Assert.True(p.Find("Background").transform.position.x > background + 2f);
        p.Do("hold Horizontal -1", "wait 0.5");
        Assert.True(iris.transform.localScale.x < 0);
        p.Do("hold Horizontal 0", "wait 0.5");
        float x = iris.transform.position.x;
        // A 0.3 axis value is expected to fall inside the dead zone, so the position must not
        // change to two decimals.
        p.Do("hold Horizontal 0.3", "wait 0.5");
        Assert.Equal(x, iris.transform.position.x, 2);
    }

    [Fact]
    public void SheJumpsDoubleJumpsOnceInTheAirAndLands()
    {
        using var p = new Play();
        var iris = p.Enter("Level_1");
        var movement = p.Get<IrisMovementComponent>("Iris");
        p.Do("press Jump");
        Assert.True(iris.animator.GetBool("IsJumping"));
        // This second press, 0.3 s into the air, is the double jump. It should push vertical
        // velocity above 13 and leave canJump false, so the next press below adds no lift.
        p.Do("wait 0.3", "press Jump");
        Assert.True(Body(p).velocity.y > 13f);
        Assert.False(movement.canJump);
        p.Do("wait 0.2");
        p.Do("press Jump");
        Assert.True(Body(p).velocity.y < 11f);
        p.Do("wait 2");
        Assert.True(movement.m_Grounded);
        Assert.True(iris.animator.GetBool("canAttack"));
        Assert.Equal(0f, iris.transform.position.y, 1);
    }

    [Fact]
    public void ARollDoublesHerSpeedOnceUntilItsCooldownEnds()
    {
        using var p = new Play();
        p.Enter("Level_1");
        // Half a second of running sets the base speed. The roll is expected to double it to 16,
        // so the run speed is 8.
        p.Do("hold Horizontal 1", "wait 0.5", "press DodgeRoll");
        Assert.Equal(16f, Body(p).velocity.x, 1);
        // A second roll straight away falls inside the cooldown and stays under 16. After 0.3 s
        // more, a roll reaches 16 again.
        p.Do("press DodgeRoll");
        Assert.True(Body(p).velocity.x < 16f);
        p.Do("wait 0.3", "press DodgeRoll");
        Assert.Equal(16f, Body(p).velocity.x, 1);
    }

    [Fact]
    public void SwordsSwitchRoundTheRingBothWaysWithALock()
    {
        using var p = new Play();
        p.Enter("Level_1");
        var sword = p.Get<IrisSwordComponent>("Iris");
        var ring = p.Find("Ring").transform;
        // Two right switches from the starting sword land on BLUE. After the 0.6 s wait, the ring
        // reads 30 degrees.
        p.Do("press SwitchSwordRight", "press SwitchSwordRight");
        Assert.Equal("BLUE", sword.swordColour);
        p.Do("wait 0.6");
        Assert.Equal(30f, ring.eulerAngles.z, 1);
        // Each left switch gets its own wait so the lock can clear. Two steps end on YELLOW with
        // the ring at 330, the same 30 degrees on the other side of zero.
        p.Do("press SwitchSwordLeft", "wait 0.6", "press SwitchSwordLeft", "wait 0.6");
        Assert.Equal("YELLOW", sword.swordColour);
        Assert.Equal(330f, ring.eulerAngles.z, 1);
        p.Do("scroll -1");
        Assert.Equal("RED", sword.swordColour);
    }

    [Fact]
    public void OrbsHomeInAndAreCollectedUpToTenAndHealthDropsHealToTheMaximum()
    {
        using var p = new Play();
        var iris = p.Enter("Level_1");
        // Health starts at 90 so that the pickup shows the cap: healing must stop at 100.
        iris.irisCurrentHealth = 90;
        p.Do("wait 2");
        Assert.Equal(new Vector3(0, 3, 933), p.Find("RED Orb").transform.position);
        p.Do("press Jump", "wait 1.5");
        Assert.Equal((1, 1, 100), (iris.numberOfRedOrbs, iris.numberOfBlueOrbs, iris.irisCurrentHealth));
        Assert.Equal(("1", 1f), (p.Get<Text>("redResources/Count").text, p.Get<Slider>("redResources").value));
        Assert.Equal(100f, p.Get<Slider>("healthBarHolder").value);
        // At the cap of 10, collecting more leaves the red count at 10.
        iris.numberOfRedOrbs = 10;
        iris.Collect(new GameObject("orb").AddComponent<Resource>());
        var red = new GameObject("orb").AddComponent<Resource>();
        red.type = "RED";
        iris.Collect(red);
        Assert.Equal(10, iris.numberOfRedOrbs);
    }

    [Fact]
    public void SpikesHurtKnockBackShakeAndStopTimeThenSheIsInvincibleForAWhile()
    {
        using var p = new Play();
        var iris = p.Enter("Level_1");
        var camera = p.Find("Main Camera").transform;
        p.Do("hold Horizontal -1");
        // Steps of 0.02 s, at most 250 of them (5 s), run left until the spikes first hurt her.
        // One hit takes health from 100 to 75.
        for (int i = 0; i < 250 && iris.irisCurrentHealth == 100; i++) p.Do("wait 0.02");
        Assert.Equal(75, iris.irisCurrentHealth);
        Assert.Equal(75f, p.Get<Slider>("healthBarHolder").value);
        Assert.True(Body(p).velocity.y > 5f);
        Assert.True(Time.timeScale < 1f);
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        Assert.True(iris.isInvincible);
        Vector3 at = iris.transform.position;
        // While paused she must not move, even though the knockback and the slowed time were in
        // progress.
        p.Do("press Escape", "wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(at, iris.transform.position);
        p.Find("PauseMenuPanel");
        p.Do("click Continue", "wait 0.5");
        // After Continue the knockback goes on, time runs at full speed, and the camera offset is
        // back to zero. No second hit lands.
        Assert.NotEqual(at, iris.transform.position);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Vector3.zero, camera.localPosition);
        Assert.Equal(75, iris.irisCurrentHealth);
        p.Do("hold Horizontal 0", "wait 2");
        Assert.False(iris.isInvincible);
    }

    [Fact]
    public void EachHitThatLandsPlaysOneOfTheThreeHurtSounds()
    {
        using var p = new Play();
        var iris = p.Enter("Level_1");
        for (int i = 0; i < 6; i++)
        {
            // Each two-second wait must be long enough for the next TakeDamage to land, and
            // exactly one of the three hurt sounds may then play.
            p.Do("wait 2");
            iris.TakeDamage(1);
            Assert.Single(new[] { "hurt_1", "hurt_2", "hurt_3" }, s => p.Playing(s));
        }
    }

    [Fact]
    public void AtNoHealthSheDiesAndRetryRespawnsHerAtTheLastCheckpoint()
    {
        using var p = new Play();
        var iris = p.Enter("Level_1");
        // Running right passes the checkpoint, which sets respawnPoint. Heading back left with 20
        // health, the death loop below expects one 25-point hit to bring her to zero.
        p.Do("hold Horizontal 1", "wait 2", "hold Horizontal -1");
        Vector3 checkpoint = p.Find("Checkpoint").transform.position;
        Assert.Equal(checkpoint, iris.respawnPoint);
        iris.irisCurrentHealth = 20;
        for (int i = 0; i < 100 && !iris.animator.GetBool("isDead"); i++) p.Do("wait 0.05");
        Assert.True(iris.animator.GetBool("isDead"));
        Assert.True(p.Find("You Died Screen").activeSelf);
        // Once she is dead, right input is ignored, so she stays left of -8.
        p.Do("hold Horizontal 1", "wait 0.5");
        Assert.True(iris.transform.position.x < -8f);
        p.Do("click Retry");
        Assert.Equal(100, SaveSystem.LoadIris("Ann").currentHealth);
        Assert.Equal(checkpoint.x, iris.transform.position.x, 1);
        Assert.Throws<System.ArgumentException>(() => p.Find("You Died Screen"));
    }

    [Fact]
    public void ACheckpointHealsAndShowsThePopupAndASavePointHealsAndSaves()
    {
        using var p = new Play();
        var iris = p.Enter("Level_1");
        iris.irisCurrentHealth = 40;
        // 1.7 s of running reaches a checkpoint that heals to 100 and shows the popup. 1.5 s more
        // reaches a save point that heals and writes health 100 and the 3 red orbs to the save.
        p.Do("hold Horizontal 1", "wait 1.7");
        Assert.Equal(100, iris.irisCurrentHealth);
        Assert.True(p.Find("GameSavedPopup").activeSelf);
        iris.irisCurrentHealth = 40;
        iris.numberOfRedOrbs = 3;
        p.Do("wait 1.5");
        Assert.Equal(100, iris.irisCurrentHealth);
        var saved = SaveSystem.LoadIris("Ann");
        Assert.Equal((100, 3), (saved.currentHealth, saved.redResourceOrbs));
    }
}
