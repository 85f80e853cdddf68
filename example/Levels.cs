/*
 * Builds each level's scene in code: All maps a level name to a builder, and Build runs the one
 * asked for. Runner hands Build to Host.Begin, so every level load lands here. Each builder makes
 * objects through Make and shares helpers for the stats object, HUD texts, hearts and player body.
 * AddComponent runs Awake at once, so a field set after AddComponent is seen only from Start on,
 * never by Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The levels, built in code as their scenes would hold them. Objects come before those whose
/// Awake looks them up.
/// </summary>
public static class Levels
{
    /// <summary>
    /// Keys match case-sensitively, and Runner's level command accepts only these names. GameOver
    /// maps to an empty action, so loading it clears the scene except kept objects and builds
    /// nothing.
    /// </summary>
    public static readonly Dictionary<string, Action> All = new Dictionary<string, Action>
    {
        ["Level1"] = Level1,
        ["X2"] = X2,
        ["StarFighter"] = StarFighter,
        ["TopDown"] = TopDown,
        ["Select"] = Select,
        ["CutScene"] = CutScene,
        ["GameOver"] = () => { },
    };

    public static void Build(string name)
    {
        // An unknown name builds nothing and raises no error.
        if (All.TryGetValue(name, out var build))
        {
            build();
        }
    }

    static void Level1()
    {
        GameStats();
        HudTexts();
        Hearts();
        Make("Explosion", "Explosion");
        var ground = Make("Ground", y: -1);
        // This layer and the mask below must agree, since OverlapCircle tests (1 << layer) & mask:
        // 1 << 8 is 256, so the ground is found only while both mean layer 8.
        ground.layer = 8;
        // A 100 by 1 box centred at y -1 spans x -50 to 50, and its top is at y -0.5, where the
        // feet start. From the point (0, -0.5) the gap to the box is 0, so OverlapCircle finds the
        // ground at any radius.
        ground.AddComponent<BoxCollider2D>().size = new Vector2(100, 1);

        var player = Player();
        var feet = Make("GroundCheck", y: -0.5f);
        // Parenting keeps the world position, so the feet stay 0.5 below the player and move with
        // it.
        feet.transform.parent = player.transform;
        var control = player.AddComponent<characterController>();
        control.groundCheck = feet.transform;
        control.whatIsGround.value = 1 << ground.layer;
        control.knockback = 10;
        control.climbSpeed = 5;
        control.climbSpeedH = 5;
        var health = player.AddComponent<HealthManager>();
        health.repeatDamagePeriod = 1;
        health.gameOver = "GameOver";
        Make("PlayerShooter", "PlayerShooter").AddComponent<shooterControl>();

        var enemy = Make("Enemy", x: 5);
        enemy.AddComponent<BoxCollider2D>();
        enemy.AddComponent<AudioSource>();
        var enemyHealth = enemy.AddComponent<HealthManagerEnemy>();
        enemyHealth.health = 2;
        enemyHealth.stompable = true;

        var fighter = Make("Fighter", x: 10);
        var attack = fighter.AddComponent<enemyControllerC>();
        fighter.AddComponent<AudioSource>();
        var hitboxes = fighter.AddComponent<EnemyAttackTriggers>();
        // Each box sits at the fighter's x and y 0 as its child, so all three start at (10, 0).
        hitboxes.lowPunchTrigger = Box(fighter, "LowPunchTrigger");
        hitboxes.lowKickTrigger = Box(fighter, "LowKickTrigger");
        hitboxes.lightKickTrigger = Box(fighter, "LightKickTrigger");
        // Field looks up Enemy by name among the public and [SerializeField] fields, and throws
        // InvalidOperationException if there is none.
        Runner.Field(hitboxes, "Enemy").SetValue(hitboxes, attack);
        var hurtboxes = fighter.AddComponent<DamageCollisionSwitcher>();
        hurtboxes.defaultCollider = Box(fighter, "DefaultCollider");
        hurtboxes.crouchCollider = Box(fighter, "CrouchCollider");
        hurtboxes.Enemy = attack;

        var fighter2 = Make("Fighter2", x: 15);
        var switcher = fighter2.AddComponent<collisionSwitcher>();
        switcher.Enemy = fighter2.AddComponent<enemyControllerC>();
        switcher.defaultCollider = Box(fighter2, "DefaultCollider2");
        switcher.crouchCollider = Box(fighter2, "CrouchCollider2");

        var block = Make("BouncyBlock", x: 20);
        block.AddComponent<BoxCollider2D>();
        block.AddComponent<AudioSource>();
        block.AddComponent<bouncyBlock>();

        Make("Scrollbar").AddComponent<InputAxisScrollbar>().axis = "Horizontal";
    }

    static void X2()
    {
        GameStats();
        // These HUD texts keep the Untagged tag and carry lower-case names, unlike the tagged ones
        // HudTexts makes.
        Text("killCountText");
        Text("livesText");
        Text("coinCountText");
        Hearts();
        var player = Player();
        var health = player.AddComponent<HealthManagerX2>();
        health.explosion = Make("Explosion", "Explosion");
        health.thisLevel = "X2";
        health.gameOver = "GameOver";
        health.repeatDamagePeriod = 1;
        player.AddComponent<shooterControlX2>();
    }

    static void StarFighter()
    {
        GameStats();
        var player = Player();
        var health = player.AddComponent<HealthManagerStarFighter>();
        health.hearts = Hearts();
        health.livesText = Text("livesText");
        health.killCountText = Text("killCountText");
        health.coinCountText = Text("coinCountText");
        health.explosion = Make("Explosion", "Explosion");
        health.thisLevel = "StarFighter";
        health.gameOver = "GameOver";
        health.repeatDamagePeriod = 1;
        health.shooter = player.AddComponent<shooterControlY>();
    }

    static void TopDown()
    {
        GameStats();
        HudTexts();
        Hearts();
        Make("Explosion", "Explosion");
        var player = Player();
        var health = player.AddComponent<HealthTopDown>();
        health.repeatDamagePeriod = 1;
        health.gameOver = "GameOver";
        player.AddComponent<PlayerTopDownController>();
        Make("PlayerShooter", "PlayerShooter").AddComponent<shooterTopDown>();
        Make("Camera").AddComponent<CameraTopDown>();
        // The switcher receives the door's doorTrigger component as camMover, not its object.
        var door = Make("Door").AddComponent<doorTrigger>();
        Make("DirectionSwitch").AddComponent<directionSwitcherTrigger>().camMover = door;
    }

    static void Select()
    {
        GameStats();
        var selector = Make("Selector");
        // The models are made and parented before CharacterCreation is added, so they already
        // exist when its Awake runs.
        for (int i = 0; i < 3; i++)
        {
            Make("Model" + i).transform.parent = selector.transform;
        }
        selector.AddComponent<AudioSource>();
        selector.AddComponent<CharacterCreation>().warpToLevel = "Level1";
    }

    static void CutScene()
    {
        var timer = Make("Timer").AddComponent<cutSceneTimer>();
        timer.cutSceneDuration = 2;
        timer.nextScene = "Select";
    }

    /// <summary>
    /// Every object starts unparented at z 0, so x and y are world coordinates; the tag defaults to
    /// Untagged.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    static void GameStats()
    {
        // lives is set after Awake runs. After Host.Begin the old Instance is destroyed and tests
        // false, so the first new copy takes over. On a reload the kept Instance survives, so the
        // new copy's Awake has already queued its own object for removal. The 3 then lands on that
        // copy, and the kept lives stay unchanged.
        Make("GameStats", "GameStats").AddComponent<gameStats>().lives = 3;
    }

    static Text Text(string name, string tag = "Untagged")
    {
        return Make(name, tag).AddComponent<Text>();
    }

    static void HudTexts()
    {
        Text("CoinCount", "CoinCount");
        Text("KillsCount", "KillsCount");
        Text("LivesCount", "LivesCount");
    }

    static GameObject[] Hearts()
    {
        // Seven hearts, Heart1 to Heart7, are all tagged Heart and made in order, so index 0 holds
        // Heart1.
        var hearts = new GameObject[7];
        for (int i = 0; i < hearts.Length; i++)
        {
            hearts[i] = Make("Heart" + (i + 1), "Heart");
        }
        return hearts;
    }

    static GameObject Player()
    {
        var player = Make("Player", "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Animator>();
        // Six audio sources; GetComponent<AudioSource> returns the first one added.
        for (int i = 0; i < 6; i++)
        {
            player.AddComponent<AudioSource>();
        }
        return player;
    }

    /// <summary>A hitbox or hurtbox: a child of its fighter with a box collider.</summary>
    static Collider2D Box(GameObject owner, string name)
    {
        // The box takes the owner's x but y 0 in world space; parenting then keeps that world
        // position.
        var box = Make(name, x: owner.transform.position.x);
        box.transform.parent = owner.transform;
        return box.AddComponent<BoxCollider2D>();
    }
}
