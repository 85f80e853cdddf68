/*
 * Drives the Level1 platformer player through input, trigger and collision commands and checks
 * movement, health, pickups, lives and level reloads. Movement is read from the player's
 * Rigidbody2D and transform, health and pickups from HealthManager and the HUD texts, and anything
 * that must outlive a reload from gameStats.Instance. Several steps wait a second before the next
 * hit so that it falls outside the damage period.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The platformer player in Level1: characterController with HealthManager and gameStats.</summary>
public class PlatformerTests
{
    static characterController Control => Play.Get<characterController>("Player");
    static HealthManager Health => Play.Get<HealthManager>("Player");
    static Rigidbody2D Body => Play.Get<Rigidbody2D>("Player");
    static string Hud(string name) => Play.Get<Text>(name).text;

    [Fact]
    public void Walks_runs_jumps_and_turns()
    {
        var play = new Play("Level1");
        play.Run("axis Horizontal 1", "wait 0.1");
        // A full Horizontal axis gives a walking speed of 20, and holding Run raises it to 30.
        Assert.Equal(20, Body.velocity.x, 3);

        play.Run("press Run", "wait 0.04");
        Assert.Equal(30, Body.velocity.x, 3);

        play.Run("release Run", "press Jump", "wait 0.04");
        // The expected vertical speed after the jump is 700 × 0.02 = 14, and the jump plays noise1
        // once.
        Assert.Equal(700 * 0.02f, Body.velocity.y, 3);
        Assert.Equal(1, Control.noise1.plays);

        play.Run("axis Horizontal -1", "wait 0.04");
        Assert.False(Control.facingRight);
        Assert.Equal(-1, Play.Object("Player").transform.localScale.x);
    }

    [Fact]
    public void Climbs_ladders_swims_and_rides_platforms()
    {
        var play = new Play("Level1");
        play.Run("trigger Player Ladder", "axis Vertical 1", "wait 0.1");
        Assert.True(Control.climbing);
        Assert.Equal(0, Body.gravityScale);
        // Climbing turns gravity off and moves the player up at 5 units a second, so 0.1 s of full
        // Vertical gives y = 0.5.
        Assert.Equal(5 * 0.1f, Play.Object("Player").transform.position.y, 3);

        play.Run("leave Player Ladder", "axis Vertical 0", "wait 0.02");
        Assert.False(Control.onLadder);
        Assert.Equal(1, Body.gravityScale);

        play.Run("trigger Player Water", "wait 0.02");
        Assert.Equal(0, Body.gravityScale);
        play.Run("leave Player Water");
        Assert.Equal(1, Body.gravityScale);
        Assert.Equal(2, Control.noise1.plays);

        play.Run("trigger Player MovingPlatform 3 0");
        Play.Object("MovingPlatform").transform.position = new Vector3(5, 0, 0);
        // The player rides the platform as its child: moving the platform from x 3 to x 5 carries
        // a player at x 0 along to x 2.
        Assert.Equal(2, Play.Object("Player").transform.position.x, 3);
        play.Run("leave Player MovingPlatform");
        Assert.Null(Play.Object("Player").transform.parent);
        Assert.False(Control.onMovingPlatform);
    }

    [Fact]
    public void Hurt_knocks_back_away_from_the_damage_point_and_restores_gravity()
    {
        var play = new Play("Level1");
        play.Run("trigger Player Ladder", "wait 0.02");
        Assert.Equal(0, Body.gravityScale);

        play.Run("collide Player Hazard -2 0");
        Assert.True(Play.Get<Animator>("Player").GetBool("Damage"));
        Assert.True(Health.takingDamage);
        // A hit while on the ladder gives gravity back at once, before the knockback shows on the
        // next frame.
        Assert.Equal(1, Body.gravityScale);
        play.Run("wait 0.02");
        Assert.True(Control.knockFromLeft);
        // Damage from x -2 sets knockFromLeft and pushes the player right, away from the point;
        // the hit from x 2 below does the opposite.
        Assert.True(Body.velocity.x > 0);

        play.Run("leave Player Ladder", "wait 1", "collide Player Hazard 2 0", "wait 0.02");
        Assert.True(Control.knockFromRight);
        Assert.True(Body.velocity.x < 0);
    }

    [Fact]
    public void Pickups_count_and_show_on_the_HUD()
    {
        var play = new Play("Level1");
        play.Run("trigger Player Coin", "trigger Player BlueRupee", "trigger Player Key");
        // Coin and BlueRupee together make 9, kept both on HealthManager and in gameStats.
        Assert.Equal(9, Health.coinCount);
        Assert.Equal("9", Hud("CoinCount"));
        Assert.Equal(9, gameStats.Instance.coinCount);
        Assert.Equal(1, gameStats.Instance.keyCount);

        play.Run("collide Player Hazard", "wait 1", "collide Player PowerUps");
        // The hazard takes the seventh heart, and the PowerUps pickup a second later gives it back
        // and shows Heart7 again.
        Assert.Equal(7, Health.health);
        Assert.True(Play.Object("Heart7").activeSelf);

        play.Run("wait 1", "collide Player OneUp");
        Assert.Equal(4, gameStats.Instance.lives);
        Assert.Equal("4", Hud("LivesCount"));

        play.Run("trigger Player Killzone", "wait 1.1", "trigger Player Key");
        // The key count survives the Killzone reload, so a key in the reloaded level makes two.
        Assert.Equal(2, gameStats.Instance.keyCount);
    }

    [Fact]
    public void Death_reloads_the_level_with_a_life_less()
    {
        var play = new Play("Level1");
        play.Run("set Player HealthManager.health 1", "collide Player Hazard");
        Assert.True(Health.dead);
        Assert.False(Play.Get<Collider2D>("Player").enabled);
        Assert.NotNull(Play.Object("Explosion(Clone)"));

        play.Run("wait 1.1");
        // By 1.1 s after dying the level has loaded a second time, with one life fewer and the
        // player back at seven hearts.
        Assert.Equal(2, play.Loads("Level1"));
        Assert.Equal(2, gameStats.Instance.lives);
        Assert.Equal("2", Hud("LivesCount"));
        Assert.Equal(7, Health.health);
    }

    [Fact]
    public void Lives_running_out_lead_to_game_over()
    {
        var play = new Play("Level1");
        play.Run("set Player HealthManager.lives 1", "trigger Player Killzone", "wait 1.1");
        // With one life left a Killzone ends at zero lives and loads GameOver instead of Level1.
        Assert.Equal(0, gameStats.Instance.lives);
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Fact]
    public void Hits_within_the_damage_period_are_ignored_and_contact_hurts_again_after_it()
    {
        var play = new Play("Level1");
        play.Run("collide Player Hazard", "collide Player EnemyProjectile", "trigger Player DamageTrigger");
        // Three hits in the same instant cost one heart, as the later two fall inside the first
        // one's damage period.
        Assert.Equal(6, Health.health);

        play.Run("wait 1", "stay Player DangerousEnemy", "stay Player DangerousEnemy");
        // Of two stays with the dangerous enemy only the first hurts, hiding Heart6.
        Assert.Equal(5, Health.health);
        Assert.False(Play.Object("Heart6").activeSelf);
    }

    [Fact]
    public void A_spell_takes_two_hearts_or_the_last_one()
    {
        var play = new Play("Level1");
        play.Run("collide Player WizardSpell");
        Assert.Equal(5, Health.health);

        play.Run("wait 1", "set Player HealthManager.health 1", "collide Player WizardSpell");
        // At one heart the two-heart spell stops at zero and nothing is written to the error
        // output.
        Assert.Equal(0, Health.health);
        Assert.Empty(play.Errors.ToString());
    }

    [Fact]
    public void A_double_power_up_fills_up_to_seven_hearts()
    {
        var play = new Play("Level1");
        play.Run("wait 1", "set Player HealthManager.health 5", "collide Player PowerUpDouble");
        Assert.Equal(7, Health.health);

        play.Run("wait 1", "set Player HealthManager.health 6", "collide Player PowerUpDouble");
        // The double pickup adds two hearts but never passes seven, whether health is 6 or already
        // 7.
        Assert.Equal(7, Health.health);

        play.Run("wait 1", "collide Player PowerUpDouble");
        Assert.Equal(7, Health.health);
        Assert.Empty(play.Errors.ToString());
    }
}
