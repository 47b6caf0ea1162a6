/*
 * Drives whole levels through the Play host, which enters a scene, places objects with Put and
 * runs scripted steps such as hold, press and wait, then checks enemy behaviour: sword damage,
 * deaths and drops, room spawners, a sword-level wall, each enemy kind's attack and its reaction
 * to a hit, and the damage number. Each test opens its own Play in a using, so it is disposed when
 * the test ends. The Wait helper polls a condition in 0.05 s steps and fails the test if time runs
 * out first.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// Steps about seconds / 0.05 times at most, stopping early once until holds; seconds 1 allows
    /// about 20 waits. The final Assert makes a timeout fail the test rather than fall through.
    /// </summary>
    static void Wait(Play p, System.Func<bool> until, float seconds)
    {
        for (float t = 0; t < seconds && !until(); t += 0.05f) p.Do("wait 0.05");
        Assert.True(until());
    }

    [Fact]
    public void TheSwordDealsDamageByLevelDoubleOnTheWeakColourAndAKillOpensItsRoomAndDrops()
    {
        using var p = new Play();
        var iris = p.Enter("Level_3");
        // She is invincible so the beetle's touch cannot change her during the swings, and speed 0
        // keeps the beetle where Put leaves it.
        iris.isPermanentInvincible = true;
        var beetle = p.Find("Lazy Beetle");
        var enemy = beetle.GetComponent<Enemy>();
        beetle.GetComponent<LazyBeetleBehaviour>().speed = 0;
        Play.Put(beetle, -28.6f, -0.5f);
        Play.Put(iris.gameObject, -26.5f);
        enemy.currentHealth = 300;
        // Holding left for 0.1 s turns her toward the beetle about two units to her left; the
        // first swing, before any sword switch, must leave its health at 300.
        p.Do("hold Horizontal -1", "wait 0.1", "hold Horizontal 0", "wait 0.5", "press SwordAttack");
        Assert.Equal(300, enemy.currentHealth);
        // After the switch each swing does more as blueSwordLevel is raised: 40 at level 0 (300 to
        // 260), 60 at level 1 (260 to 200), and the level 2 swing brings it from 200 to 0.
        p.Do("press SwitchSwordRight", "wait 0.5", "press SwordAttack");
        Assert.Equal(260, enemy.currentHealth);
        iris.blueSwordLevel = 1;
        p.Do("wait 0.5", "press SwordAttack");
        Assert.Equal(200, enemy.currentHealth);
        iris.blueSwordLevel = 2;
        p.Do("wait 0.5", "press SwordAttack");
        Assert.Equal(0, enemy.currentHealth);
        // The health bar shows the kill at once, and p.Find throwing ArgumentException means the
        // room's wall is already gone.
        Assert.Equal(0f, p.Get<Slider>("Lazy Beetle/HealthBar").value);
        Assert.Throws<System.ArgumentException>(() => p.Find("Room Wall"));
        // About a second later the beetle is destroyed, which Unity's bool test reads as false,
        // and its health drop is in the scene.
        p.Do("wait 1.1");
        Assert.False(beetle);
        p.Find("HealthDrop(Clone)");
    }

    [Fact]
    public void AGuaranaKilledInALevelStaysDeadAndDropsTwoOrbs()
    {
        using var p = new Play();
        var iris = p.Enter("Level_1");
        var guarana = p.Find("Guarana");
        Play.Put(iris.gameObject, 32);
        guarana.GetComponent<Enemy>().currentHealth = 1;
        // Health 1 makes this single hit fatal.
        guarana.GetComponent<Enemy>().TakeDamage(20, "RED");
        // Four 0.2 s checks show the death animation holding for 0.8 s; after 0.3 s more the
        // Guarana is gone, and her health still at 100 shows the dying body did not hurt her.
        for (int i = 0; i < 4; i++)
        {
            p.Do("wait 0.2");
            Assert.Equal("GuaranaDie", guarana.GetComponent<Animator>().CurrentState);
        }
        p.Do("wait 0.3");
        Assert.False(guarana);
        Assert.Equal(100, iris.irisCurrentHealth);
        p.Find("RED Orb(Clone)");
        p.Find("BLUE Orb(Clone)");
    }

    [Fact]
    public void EnteringARoomStartsItsSpawnersAndLeavingStopsThem()
    {
        using var p = new Play();
        var iris = p.Enter("Level_1");
        iris.isPermanentInvincible = true;
        // The Guarana is switched off so her attacks cannot interfere with the walk into the room
        // from x 63.
        p.Find("Guarana").SetActive(false);
        Play.Put(iris.gameObject, 63);
        p.Do("hold Horizontal 1", "wait 0.5");
        // Entering starts the spawner, which logs Start Spawn and places a walking beetle between
        // x 72 and 88 that is linked back to it.
        Assert.Contains("Start Spawn", p.Output.ToString());
        var first = p.Find("Lazy Beetle(Clone)").GetComponent<Enemy>();
        Assert.Equal(p.Get<Spawner>("Spawner"), first.spawner);
        Assert.Equal("BeetleWalk", first.GetComponent<Animator>().CurrentState);
        Assert.InRange(first.transform.position.x, 72f, 88f);
        p.Do("hold Horizontal 0");
        // With the beetle lifted to (95, 1), the room must still be active.
        Play.Put(first.gameObject, 95, 1);
        p.Do("wait 0.1");
        Assert.True(p.Get<Room>("Room 1").isRoomActive);
        // She then walks right from 93.5 out of the room, which ends the room and its spawning;
        // 2.5 s later there is still only the one clone.
        Play.Put(first.gameObject, 80, -0.5f);
        Play.Put(iris.gameObject, 93.5f);
        p.Do("hold Horizontal 1", "wait 0.5", "hold Horizontal 0");
        Assert.False(p.Get<Room>("Room 1").isRoomActive);
        Assert.False(p.Get<Spawner>("Spawner").isSpawning);
        p.Do("wait 2.5");
        Assert.Equal(1, Engine.SceneRoots().Count(g => g.name == "Lazy Beetle(Clone)"));
        // Walking back in from 63 starts the spawner again and adds a second clone.
        Play.Put(iris.gameObject, 63);
        p.Do("hold Horizontal 1", "wait 0.5");
        Assert.Equal(2, Engine.SceneRoots().Count(g => g.name == "Lazy Beetle(Clone)"));
    }

    [Fact]
    public void ABlockedLevelZoneOpensOnlyForTheSwordLevelItNeeds()
    {
        using var p = new Play();
        var iris = p.Enter("Level_1");
        // At x -24 with yellowSwordLevel 0 the Level Wall still stands after 0.5 s; raising the
        // level to 1 removes it within 0.2 s.
        Play.Put(iris.gameObject, -24);
        p.Do("wait 0.5");
        p.Find("Level Wall");
        iris.yellowSwordLevel = 1;
        p.Do("wait 0.2");
        Assert.Throws<System.ArgumentException>(() => p.Find("Level Wall"));
    }

    [Fact]
    public void AGuaranaSeesHerChargesHitsHerAndIsPushedBackWhenHit()
    {
        using var p = new Play();
        var iris = p.Enter("Level_1");
        var guarana = p.Get<Animator>("Guarana");
        Play.Put(iris.gameObject, 32);
        // With her at x 32, the Guarana must turn to its charge alert within a second and play one
        // of its three groans.
        Wait(p, () => guarana.CurrentState == "GuaranaChargeAlert", 1);
        Assert.Contains(new[] { "Guarana_Groan_1", "Guarana_Groan_2", "Guarana_Groan_3" }, s => p.Playing(s));
        // Her first hit must take exactly 5 health, from 100 to 95.
        Wait(p, () => iris.irisCurrentHealth < 100, 4);
        Assert.Equal(95, iris.irisCurrentHealth);
        p.Do("wait 1.5");
        guarana.GetComponent<Enemy>().TakeDamage(20, "RED");
        p.Do("wait 0.1");
        Assert.Equal("TakeDamage", guarana.CurrentState);
        Assert.True(guarana.transform.GetChild(17).GetComponent<ParticleSystem>().isPlaying);
        // The knock-back is 8 units per second away from her: a Guarana to her right gets +8, one
        // to her left gets -8.
        Assert.Equal(8f * System.Math.Sign(guarana.transform.position.x - iris.transform.position.x), guarana.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void AWalkingGuaranaAndAWaitingHawthornDoNotAttackHerFarAboveThem()
    {
        using var p = new Play();
        p.Enter("Level_1");
        void StaysIn(string enemy, string state, float x, float height)
        {
            // Gravity off keeps her at the given height for the whole second instead of letting
            // her fall toward the enemy.
            p.Iris.GetComponent<Rigidbody2D>().gravityScale = 0;
            Play.Put(p.Iris.gameObject, x, height);
            var animator = p.Get<Animator>(enemy);
            // The state is forced with Play and must still be the same after a second with her far
            // above.
            animator.Play(state);
            p.Do("wait 1");
            Assert.Equal(state, animator.CurrentState);
        }
        StaysIn("Guarana", "GuanaWalk", 50, 8);
        // Loading Level_2 directly, then waiting 0.1 s for it to take effect, lets the same check
        // run on the Hawthorn.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Level_2");
        p.Do("wait 0.1");
        StaysIn("Hawthorn", "HawthornWaitForPlayer", 45, 10);
    }

    [Fact]
    public void AHawthornRollsAtHerAndShootsAShotThatFliesTenUnitsAndVanishes()
    {
        using var p = new Play();
        var iris = p.Enter("Level_2");
        Play.Put(iris.gameObject, 33);
        Wait(p, () => iris.irisCurrentHealth < 100, 4);
        // Her first hit in Level_2, standing at x 33, must take exactly 10.
        Assert.Equal(90, iris.irisCurrentHealth);
        Wait(p, () => GameObject.Find("Projectile(Clone)"), 3);
        var shot = p.Find("Projectile(Clone)");
        // The shot must cover 5 units, rounded to whole units, in 0.5 s, that is 10 units per
        // second, and be gone 0.6 s later.
        float start = shot.transform.position.x;
        p.Do("wait 0.5");
        Assert.Equal(5f, System.Math.Abs(shot.transform.position.x - start), 0);
        p.Do("wait 0.6");
        Assert.False(shot);
        // With the Hawthorn at -20 and her at -15, a shot fired through shootAttack must travel
        // right toward her.
        Play.Put(p.Find("Hawthorn"), -20);
        Play.Put(iris.gameObject, -15);
        p.Get<HawthornBehaviour>("Hawthorn").shootAttack();
        p.Do("wait 0.3");
        Assert.True(p.Find("Projectile(Clone)").transform.position.x > -20f);
        // A BLUE hit must start the Leaves particles and the damaged sound.
        p.Get<Enemy>("Hawthorn").TakeDamage(20, "BLUE");
        p.Do("wait 0.1");
        Assert.True(p.Get<ParticleSystem>("Hawthorn/Leaves").isPlaying);
        Assert.True(p.Playing("hawthorn_damaged"));
    }

    [Fact]
    public void ARungiaFliesAtHerAndHitsHerAndRisesWhenHit()
    {
        using var p = new Play();
        var iris = p.Enter("Level_2");
        var rungia = p.Find("Rungia");
        Play.Put(iris.gameObject, -25);
        Wait(p, () => iris.irisCurrentHealth < 100, 4);
        // Her first hit from the Rungia must take exactly 10; a YELLOW hit then lifts the Rungia
        // more than a unit within 0.2 s.
        Assert.Equal(90, iris.irisCurrentHealth);
        float y = rungia.transform.position.y;
        rungia.GetComponent<Enemy>().TakeDamage(10, "YELLOW");
        p.Do("wait 0.2");
        Assert.True(rungia.transform.position.y > y + 1f);
    }

    [Fact]
    public void AnExplodingRungiaChasesHerExplodesOnTouchAndIsGone()
    {
        using var p = new Play();
        var iris = p.Enter("Level_2");
        var rungia = p.Find("Exploding Rungia");
        Play.Put(iris.gameObject, -45);
        // The countdown must start within 4 s of her standing at x -45, and the explosion must
        // reach her within a second after, for 10 damage, with its sound and an Explosion clone.
        Wait(p, () => rungia.GetComponent<ExplodingRungia>().countDownActivated, 4);
        Wait(p, () => iris.irisCurrentHealth < 100, 1);
        Assert.Equal(90, iris.irisCurrentHealth);
        Assert.True(p.Playing("rungia_explode"));
        p.Find("Explosion(Clone)");
        // After one more second the Rungia itself is destroyed.
        p.Do("wait 1");
        Assert.False(rungia);
    }

    [Fact]
    public void ALazyBeetlePatrolsAndHurtsHerUnlessSheIsInvincible()
    {
        using var p = new Play();
        var iris = p.Enter("Level_3");
        var beetle = p.Find("Lazy Beetle");
        // Starting min at 0 and max at -100 lets the first sample replace both, as the asserted
        // patrol range is all below 0.
        float min = 0, max = -100;
        // 120 steps of 0.05 s watch six seconds of patrol, which must reach about -34 on one side
        // and between -30 and -25.8 on the other.
        for (int i = 0; i < 120; i++) { p.Do("wait 0.05"); min = System.Math.Min(min, beetle.transform.position.x); max = System.Math.Max(max, beetle.transform.position.x); }
        Assert.InRange(min, -34.2f, -33.8f);
        Assert.InRange(max, -30f, -25.8f);
        // Standing on the beetle costs her 2 health within 0.1 s and nothing more in the next 0.5
        // s.
        Play.Put(iris.gameObject, beetle.transform.position.x);
        p.Do("wait 0.1");
        Assert.Equal(98, iris.irisCurrentHealth);
        p.Do("wait 0.5");
        Assert.Equal(98, iris.irisCurrentHealth);
    }

    [Fact]
    public void ADamageNumberRisesFadesAndIsDestroyed()
    {
        using var p = new Play();
        p.Enter("Level_1");
        // The popup comes from the health bar with the value 25 at (50, 2, 933).
        p.Get<EnemyHealthBar>("Guarana/HealthBar").SetTextVal(new Vector3(50, 2, 933), 25);
        var number = p.Find("DamagePopup(Clone)");
        Assert.Equal("25", number.GetComponent<TextMeshPro>().text);
        p.Do("wait 0.5");
        // Within 0.5 s it must rise from y 2 to above 10, and after 1.5 s in all it is destroyed.
        Assert.True(number.transform.position.y > 10f);
        p.Do("wait 1");
        Assert.False(number);
    }
}
