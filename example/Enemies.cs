// The enemies: their objects, animator controllers (the missing controller assets, with the states'
// StateMachineBehaviours and animation events), drops, health bars, rooms and spawners.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZalsaBex;

public static partial class Scenes
{
    /// <summary>
    /// Drop and popup templates that EnemyBody hands to each enemy; EnemyPrefabs fills them, and
    /// Level calls it before any scene adds enemies, so each level load replaces them with new
    /// templates.
    /// </summary>
    static GameObject redOrb, blueOrb, yellowOrb, healthDrop, damagePopup;

    /// <summary>The drops and the damage number, kept out of the scene as templates.</summary>
    static void EnemyPrefabs()
    {
        redOrb = Orb("RED", 0, 0, true);
        blueOrb = Orb("BLUE", 0, 0, true);
        yellowOrb = Orb("YELLOW", 0, 0, true);
        healthDrop = Orb("HEALTH", 0, 0, true);
        // The popup is made a template first and only then given its components, so they land on
        // the object Engine.Prefab returns.
        damagePopup = Engine.Prefab(Obj("DamagePopup"));
        damagePopup.Add<TextMeshPro>();
        damagePopup.Add<pfDamage>();
    }

    /// <summary>What every enemy has: body, collider, animator, health bar, drops and death sound.</summary>
    static GameObject EnemyBody(string name, float x, float y, AnimatorController controller, int health, Enemy.ColourWeakness weakness,
        string deathSound, RigidbodyType2D type = RigidbodyType2D.Dynamic, bool enemy = true)
    {
        // Only real enemies carry the "enemy" tag, but every body sits on layer 11, the bit that
        // Iris's sword mask 1 << Enemies selects.
        var g = Obj(name, x: x, y: y, tag: enemy ? "enemy" : "Untagged", layer: Enemies);
        g.Add<Animator>(a => a.runtimeAnimatorController = controller);
        // Gravity 0 keeps even dynamic bodies hovering where placed, and frozen rotation keeps
        // collisions from tipping them over.
        g.Add<Rigidbody2D>(r => { r.bodyType = type; r.gravityScale = 0; r.constraints = RigidbodyConstraints2D.FreezeRotation; });
        Box(g, 1.5f, 2);
        // With enemy false (the Exploding Rungia) no Enemy is added, so no drops or death sound
        // are set, and its health lives on its own script.
        if (enemy)
            g.Add<Enemy>(e =>
            {
                e.maxHealth = health;
                e.ResourceOrb1 = redOrb;
                // The second orb follows the weakness: RED gives a blue orb and any other colour a
                // yellow one. So the Guarana (RED) drops red and blue, while the Hawthorn, Rungia
                // and Lazy Beetle drop red and yellow.
                e.ResourceOrb2 = weakness == Enemy.ColourWeakness.RED ? blueOrb : yellowOrb;
                e.healthDrop = healthDrop;
                e.DeathSoundName = deathSound;
                e.weakness1 = weakness;
                // The same name as the "Die" trigger that the Guarana, Hawthorn and Rungia
                // controllers give their death transitions.
                e.enemyDeathAnimationName = "Die";
            });
        // The bar is a child 1.5 above the body's centre; as a child it gets local z 0 and so
        // shares the body's depth.
        var bar = Obj("HealthBar", g, y: 1.5f);
        var slider = bar.Add<Slider>(s => { s.maxValue = health; s.value = health; });
        bar.Add<Canvas>();
        bar.Add<Billboard>();
        Obj("Fill", bar).Add<Image>();
        var healthBar = bar.Add<EnemyHealthBar>(h => { h.slider = slider; h.healthBarColor = Color.red; });
        // pfDamagePopup is private, so it is set through reflection; the string must match the
        // field name exactly, or GetField returns null and the call fails.
        Set(healthBar, "pfDamagePopup", damagePopup.transform);
        return g;
    }

    // An any-state transition that a dead enemy no longer takes: its death state holds until Die's Destroy removes it.
    static Func<Animator, bool> Alive(string death, Func<Animator, bool> condition) => a => a.CurrentState != death && condition(a);

    static Transform AttackPoint(GameObject g, float x = 0) => Obj("AttackPoint", g, x: x).transform;

    static GameObject Guarana(float x)
    {
        // Health 100, weak to RED. The damage transition also requires playerDied to be false.
        // Both any-state transitions are wrapped in Alive, so neither can pull a dead Guarana out
        // of GuaranaDie.
        var g = EnemyBody("Guarana", x, 0, new AnimatorController()
            .State("GuaranaIdle", 0, null, new GuaranaIdle())
            .State("GuaranaChargeAlert", 0.5f, "GuaranaCharge", new GuaranaChargeAlert())
            .State("GuaranaCharge", 1.5f, "GuanaWalk", new GuaranaCharge { speed = 8 })
            .State("GuanaWalk", 0, null, new GuanaWalk())
            .State("TakeDamage", 0.4f, "GuanaWalk", new TakeDamage())
            .State("GuaranaDie", 0, null, new GuaranaDie())
            .Transition(null, "GuaranaDie", "Die")
            .Transition(null, "TakeDamage", Alive("GuaranaDie", a => a.IsTriggerSet("takeDamage") && !a.GetBool("playerDied")), "takeDamage")
            .Transition(null, "GuaranaIdle", Alive("GuaranaDie", a => a.GetBool("playerDied")))
            .Transition("GuaranaIdle", "GuaranaChargeAlert", a => a.IsTriggerSet("seesPlayer") && !a.GetBool("playerDied"), "seesPlayer")
            .Transition("GuanaWalk", "GuaranaChargeAlert", "seesPlayer"), 100, Enemy.ColourWeakness.RED, "Guarana_Groan_3");
        var point = AttackPoint(g, -1);
        Particles(g, "Leaves2");
        // Pads the children with sprite parts up to index 16. HealthBar, AttackPoint and Leaves2
        // take indexes 0 to 2, so parts 3 to 16 are added (14 of them) and Hit Leaves becomes
        // child 17. Adding a child before this loop changes how many parts are made, but not where
        // Hit Leaves lands.
        for (int i = g.transform.childCount; i < 17; i++) Obj("Part " + i, g).Add<SpriteRenderer>();
        Particles(g, "Hit Leaves");
        // Read as a layer mask, playerLayer 1 covers only layer 0, the layer Obj gives Iris.
        g.Add<GuaranaBehaviour>(b => { b.attackPoint = point; b.attackRange = 1.5f; b.playerLayer = 1; b.knockbackThrust = 10; });
        return g;
    }

    static GameObject Hawthorn(float x)
    {
        // Health 60, weak to BLUE. HawthornWaitForPlayer names itself as its next state. Only the
        // inAttackRange trigger leads from it to the roll attack.
        var g = EnemyBody("Hawthorn", x, 0, new AnimatorController()
            .State("HawthornIdle", 0, null, new HawthornIdle())
            .State("HawthornWaitForPlayer", 1f, "HawthornWaitForPlayer", new HawthornWaitForPlayer())
            .State("HawthornRollAttack", 1.5f, "HawthornRollAway", new HawthornRollAttack())
            .State("HawthornRollAway", 0.6f, "HawthornShoot", new HawthornRollAway())
            .State("HawthornShoot", 0.6f, "HawthornWaitForPlayer")
            .State("HawthornDamaged", 0.3f, "HawthornWaitForPlayer")
            .State("HawthornDie")
            .Event("HawthornWaitForPlayer", 0.01f, "PlayHawthornAppear")
            .Event("HawthornShoot", 0.3f, "shootAttack")
            .Event("HawthornDamaged", 0.01f, "playLeaves")
            .Transition(null, "HawthornDie", "Die")
            .Transition(null, "HawthornDamaged", Alive("HawthornDie", a => a.IsTriggerSet("takeDamage")), "takeDamage")
            .Transition(null, "HawthornIdle", Alive("HawthornDie", a => a.GetBool("playerDied")))
            .Transition("HawthornIdle", "HawthornWaitForPlayer", a => a.IsTriggerSet("seesPlayer") && !a.GetBool("playerDied"), "seesPlayer")
            .Transition("HawthornWaitForPlayer", "HawthornRollAttack", "inAttackRange"), 60, Enemy.ColourWeakness.BLUE, "hawthorn_damaged");
        // Each Hawthorn builds its own projectile template. The shot carries its own attack point
        // child, with range 0.5 and knockback 5.
        var shot = Engine.Prefab(Obj("Projectile"));
        shot.Add<SpriteRenderer>();
        shot.Add<Projectile>(p => { p.attackPoint = AttackPoint(shot); p.attackRange = 0.5f; p.playerLayer = 1; p.knockbackThrust = 5; });
        var point = AttackPoint(g);
        g.Add<HawthornBehaviour>(b => { b.attackPoint = point; b.attackRange = 1.5f; b.playerLayer = 1; b.knockbackThrust = 10; b.projectile = shot; b.leaves = Particles(g, "Leaves"); });
        return g;
    }

    static GameObject Rungia(float x, float y)
    {
        // Health 40, weak to YELLOW, and kinematic, so forces don't move it. Only takeDamage and
        // Die lead out of RungiaFly.
        var g = EnemyBody("Rungia", x, y, new AnimatorController()
            .State("RungiaFly", 0, null, new RungiaFly())
            .State("RungiaTakeDamage", 0.3f, "RungiaFly", new RungiaTakeDamage())
            .State("RungiaDie")
            .Event("RungiaTakeDamage", 0.01f, "playLeaves")
            .Transition(null, "RungiaDie", "Die")
            .Transition(null, "RungiaTakeDamage", Alive("RungiaDie", a => a.IsTriggerSet("takeDamage")), "takeDamage"), 40, Enemy.ColourWeakness.YELLOW, "rungia_explode", RigidbodyType2D.Kinematic);
        var point = AttackPoint(g);
        g.Add<RungiaBehaviour>(b => { b.speed = 3; b.lineOfSite = 8; b.attackRange = 1f; b.playerLayer = 1; b.attackPoint = point; b.knockbackThrust = 8; b.damageParticles = Particles(g, "Leaves"); });
        return g;
    }

    static GameObject ExplodingRungia(float x, float y)
    {
        // The 30 here only sizes the health bar; maxHealth on the script below repeats it. Its one
        // transition uses the lowercase rungiaDie trigger.
        var g = EnemyBody("Exploding Rungia", x, y, new AnimatorController().State("Fly").State("Explode").Transition(null, "Explode", "rungiaDie"),
            30, Enemy.ColourWeakness.YELLOW, "rungia_explode", RigidbodyType2D.Kinematic, enemy: false);
        var explosion = Engine.Prefab(Obj("Explosion"));
        explosion.Add<ParticleSystem>();
        explosion.Add<SelfDestruct>(s => s.selfdestruct_in = 1);
        var point = AttackPoint(g);
        g.Add<ExplodingRungia>(r => { r.speed = 3; r.lineOfSite = 8; r.playerLayer = 1; r.attackPoint = point; r.maxHealth = 30; r.fieldOfImpact = 3; r.force = 300; r.explosionEffect = explosion; });
        return g;
    }

    static GameObject LazyBeetle(float x, bool prefab = false)
    {
        // Health 40, weak to BLUE, kinematic, set at y = -0.5. Death and hurt use the enemyIsDead
        // and takeDamage triggers rather than Die.
        var g = EnemyBody("Lazy Beetle", x, -0.5f, new AnimatorController()
            .State("BeetleWalk", 0, null, new BeetleWalk())
            .State("BeetleHurt", 0.3f, "BeetleWalk", new BeetleWalk())
            .State("BeetleDie", 0, null, new BeetleDie())
            .Event("BeetleHurt", 0.01f, "playLeaves")
            .Transition(null, "BeetleDie", "enemyIsDead", true)
            .Transition(null, "BeetleHurt", "takeDamage"), 40, Enemy.ColourWeakness.BLUE, "Sword_impact", RigidbodyType2D.Kinematic);
        var point = AttackPoint(g);
        g.Add<LazyBeetleBehaviour>(b =>
        {
            b.distance = 4; b.attackRange = 1f; b.playerLayer = 1; b.attackPoint = point; b.knockbackThrust = 8;
            // GroundDetection is a child one unit left of and one unit below the beetle's centre
            // (local -1, -1).
            b.groundDetection = Obj("GroundDetection", g, -1, -1).transform;
            b.damageParticles = Particles(g, "Leaves");
        });
        // Body, health bar and behaviour are all built before Engine.Prefab, so the template
        // carries the whole set.
        return prefab ? Engine.Prefab(g) : g;
    }

    /// <summary>Two rooms joined by exits at both ends of the second; its spawner sends two beetles.</summary>
    static void Rooms(float from, float to)
    {
        var beetle = LazyBeetle(0, true);
        // The spawner sits midway: Level 1's Rooms(65, 95) puts it at x = 80. One beetle template
        // fills both entries.
        var spawner = Obj("Spawner", x: (from + to) / 2).Add<Spawner>(s => { s.enemyList = new[] { beetle, beetle }; s.spawnCooldown = 2; });
        var outside = Obj("Room 0").Add<Room>(r => r.enemySpawnPoints = new Spawner[0]);
        var room = Obj("Room 1").Add<Room>(r => r.enemySpawnPoints = new[] { spawner });
        // The entrance at from leads from Room 0 (outside, no spawners) into Room 1; the exit at
        // to leads back out.
        foreach (var (name, x, current, next) in new[] { ("Room Entrance", from, outside, room), ("Room Exit", to, room, outside) })
        {
            var exit = Obj(name, x: x, y: 1);
            // A trigger 0.5 wide and 6 tall, centred at y = 1, spans y -2 to 4 and so covers the
            // floor top at -1.
            Box(exit, 0.5f, 6, true);
            exit.Add<RoomExit>(r => { r.currentRoom = current; r.nextRoom = next; });
        }
    }

    static GameObject Wall(string name, float x)
    {
        // On the Ground layer, which Iris's m_WhatIsGround mask selects. Centred at y 2 and 6
        // tall, the wall spans y -1 to 5 and stands on the ground's top.
        var wall = Obj(name, x: x, y: 2, layer: Ground);
        Box(wall, 1, 6);
        return wall;
    }
}
