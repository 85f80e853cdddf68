/*
 * Checks the player health of the X2, StarFighter and TopDown scenes: hearts lost per hit, when
 * death or a Killzone reloads the scene, and that lives and keys held in gameStats.Instance
 * survive the reload. Reloads are counted from the runner's output with Play.Loads.
 */
using UnityEngine;
using Xunit;

/// <summary>The player health of the other variants: X2, StarFighter and TopDown.</summary>
public class VariantTests
{
    [Fact]
    public void X2_hides_a_heart_per_hit_and_reloads_with_a_life_less()
    {
        var play = new Play("X2");
        play.Run("collide Player Hazard", "collide Player Hazard");
        Assert.Equal(6, Play.Get<HealthManagerX2>("Player").health);
        // Two hazards in the same instant cost one heart, hiding Heart7.
        Assert.False(Play.Object("Heart7").activeSelf);

        play.Run("trigger Player Key", "trigger Player Killzone", "wait 0.02", "trigger Player Key");
        // In X2 a Killzone reloads within 0.02 s, costing a life while the key count keeps going.
        Assert.Equal(2, play.Loads("X2"));
        Assert.Equal(2, gameStats.Instance.lives);
        Assert.Equal("2", Play.Get<UnityEngine.UI.Text>("livesText").text);
        Assert.Equal(2, gameStats.Instance.keyCount);
    }

    [Fact]
    public void X2_double_power_up_fills_up_to_seven_hearts()
    {
        var play = new Play("X2");
        play.Run("wait 1", "set Player HealthManagerX2.health 5", "collide Player PowerUpDouble");
        Assert.Equal(7, Play.Get<HealthManagerX2>("Player").health);
        Assert.Empty(play.Errors.ToString());
    }

    [Fact]
    public void StarFighter_hides_a_heart_per_hit_and_reloads_with_a_life_less()
    {
        var play = new Play("StarFighter");
        play.Run("wait 1", "collide Player Hazard", "collide Player Hazard");
        var health = Play.Get<HealthManagerStarFighter>("Player");
        Assert.Equal(6, health.health);
        Assert.True(health.takingDamage);
        Assert.False(Play.Object("Heart7").activeSelf);

        play.Run("trigger Player Key", "trigger Player Killzone", "trigger Player Key");
        // StarFighter reloads on a Killzone with no wait in between.
        Assert.Equal(2, play.Loads("StarFighter"));
        Assert.Equal(2, gameStats.Instance.lives);
        Assert.Equal(2, gameStats.Instance.keyCount);

        play.Run("wait 1", "set Player HealthManagerStarFighter.health 1", "collide Player Hazard");
        // A hit that takes the last heart reloads at once too, costing the second life.
        Assert.Equal(3, play.Loads("StarFighter"));
        Assert.Equal(1, gameStats.Instance.lives);
    }

    [Fact]
    public void TopDown_dies_after_its_last_heart_and_reloads_with_a_life_less()
    {
        var play = new Play("TopDown");
        play.Run("collide Player Hazard");
        Assert.Equal(6, Play.Get<HealthTopDown>("Player").health);

        play.Run("trigger Player Key", "wait 1", "set Player HealthTopDown.health 1", "collide Player DangerousEnemy", "wait 1.1");
        // In TopDown, dying to a dangerous enemy has reloaded the scene by 1.1 s later.
        Assert.Equal(2, play.Loads("TopDown"));
        Assert.Equal(2, gameStats.Instance.lives);

        play.Run("trigger Player Key");
        Assert.Equal(2, gameStats.Instance.keyCount);
    }

    [Fact]
    public void TopDown_power_up_at_full_health_adds_no_heart()
    {
        var play = new Play("TopDown");
        play.Run("wait 1", "collide Player PowerUps");
        // A power up at full health leaves seven hearts and writes no errors.
        Assert.Equal(7, Play.Get<HealthTopDown>("Player").health);
        Assert.Empty(play.Errors.ToString());
    }
}
