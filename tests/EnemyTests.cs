/*
 * Drives Level1 through Play commands and checks enemy health, what each kind of hit does to it,
 * and how the two fighters switch attack hitboxes and hurtboxes as their attack flags change. Each
 * test builds a fresh Play and reads results back from scene objects found by name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The enemies of Level1: health, the fighter's hitboxes and hurtboxes.</summary>
public class EnemyTests
{
    static HealthManagerEnemy Enemy => Play.Get<HealthManagerEnemy>("Enemy");
    static bool On(string collider) => Play.Get<Collider2D>(collider).enabled;

    [Fact]
    public void Enemy_takes_hits_absorbs_enemy_shots_and_dies_into_the_kill_count()
    {
        var play = new Play("Level1");
        play.Run("trigger Enemy Projectile");
        // The enemy starts at two hearts, as the stomp test shows, so a player projectile leaves
        // one and is destroyed on contact.
        Assert.Equal(1, Enemy.health);
        Assert.True(Enemy.takingDamage);
        Assert.Null(Play.Object("Projectile"));

        play.Run("trigger Enemy EnemyProjectile");
        Assert.Equal(1, Enemy.health);
        Assert.Null(Play.Object("EnemyProjectile"));

        // The stomp lands even though takingDamage is still set from the projectile hit; the kill
        // spawns an explosion and shows the new count on the HUD.
        play.Run("trigger Enemy PlayerStomp");
        Assert.Null(Play.Object("Enemy"));
        Assert.NotNull(Play.Object("Explosion(Clone)"));
        Assert.Equal(1, gameStats.Instance.killCount);
        Assert.Equal("1", Play.Get<Text>("KillsCount").text);
    }

    [Fact]
    public void A_stomp_trigger_hurts_only_a_stompable_enemy()
    {
        var play = new Play("Level1");
        // With stompable false a stomp trigger leaves health at 2, while the stomp collision below
        // still takes a heart.
        play.Run("set Enemy HealthManagerEnemy.stompable false", "trigger Enemy PlayerStomp");
        Assert.Equal(2, Enemy.health);

        play.Run("collide Enemy PlayerStomp");
        Assert.Equal(1, Enemy.health);
    }

    [Fact]
    public void Fighter_hitboxes_follow_the_attack_flags_in_order()
    {
        var play = new Play("Level1");
        // Only one hitbox is on at a time: lowKick beats lightKick here, lowPunch then beats
        // lowKick, and lightKick comes back once the other two are cleared.
        play.Run("set Fighter enemyControllerC.lowKick true", "set Fighter enemyControllerC.lightKick true", "wait 0.02");
        Assert.True(On("LowKickTrigger"));
        Assert.False(On("LightKickTrigger"));

        play.Run("set Fighter enemyControllerC.lowPunch true", "wait 0.02");
        Assert.True(On("LowPunchTrigger"));
        Assert.False(On("LowKickTrigger"));
        Assert.Equal(2, Play.Get<AudioSource>("Fighter").plays);

        play.Run("set Fighter enemyControllerC.lowPunch false", "set Fighter enemyControllerC.lowKick false", "wait 0.02");
        Assert.True(On("LightKickTrigger"));

        play.Run("set Fighter enemyControllerC.lightKick false", "wait 0.02");
        Assert.False(On("LowPunchTrigger") || On("LowKickTrigger") || On("LightKickTrigger"));
    }

    [Fact]
    public void Fighters_crouch_into_the_low_hurtbox_during_low_attacks()
    {
        var play = new Play("Level1");
        // Either low attack moves its fighter from the default collider to the crouch one; Fighter
        // uses the unsuffixed colliders and Fighter2 those ending in 2.
        play.Run("set Fighter enemyControllerC.lowKick true", "set Fighter2 enemyControllerC.lowPunch true", "wait 0.02");
        Assert.True(On("CrouchCollider") && On("CrouchCollider2"));
        Assert.False(On("DefaultCollider") || On("DefaultCollider2"));

        play.Run("set Fighter enemyControllerC.lowKick false", "set Fighter2 enemyControllerC.lowPunch false", "wait 0.02");
        Assert.True(On("DefaultCollider") && On("DefaultCollider2"));
        Assert.False(On("CrouchCollider") || On("CrouchCollider2"));
    }
}
