/*
 * Covers the other scenes and pieces: character selection in Select, camera easing in TopDown, the
 * timed CutScene, Level1's bouncy block and touch scrollbar, and how the command runner reports
 * bad commands. Scene changes are read from Application.loadedLevelName and the chosen character
 * from gameStats.Instance.
 */
using UnityEngine;
using Xunit;

/// <summary>The character select, the top-down camera, the cut scene, the bouncy block and the touch scrollbar.</summary>
public class SceneTests
{
    static CharacterCreation Selector => Play.Get<CharacterCreation>("Selector");

    [Fact]
    public void Character_select_steps_picks_and_carries_the_choice()
    {
        var play = new Play("Select");
        play.Run("axis Horizontal -1", "wait 0.6");
        Assert.Equal(0, Selector.selectionIndex);
        Assert.True(Play.Object("Model0").activeSelf);
        Assert.False(Play.Object("Model1").activeSelf);

        play.Run("axis Horizontal 0", "call Selector CharacterCreation.Select 2", "call Selector CharacterCreation.SavePlayer");
        Assert.True(Play.Object("Model2").activeSelf);
        Assert.False(Play.Object("Model0").activeSelf);
        // Select shows the chosen model at once, and SavePlayer copies its index into gameStats.
        Assert.Equal(2, gameStats.Instance.playerIndex);

        play.Run("call Selector CharacterCreation.Select 1", "press Shoot", "wait 0.02");
        Assert.Equal("Level1", Application.loadedLevelName);
        // Pressing Shoot saves the current choice as well and loads Level1.
        Assert.Equal(1, gameStats.Instance.playerIndex);
    }

    [Fact]
    public void Character_select_stops_at_the_ends_of_the_model_list()
    {
        var play = new Play("Select");
        play.Run("axis Horizontal 1", "wait 2");
        // Holding either direction for 2 s stops at the last index 2 or the first 0, and Select
        // with 3, past the three models, changes nothing and writes no error.
        Assert.Equal(2, Selector.selectionIndex);

        play.Run("axis Horizontal -1", "wait 2");
        Assert.Equal(0, Selector.selectionIndex);

        play.Run("call Selector CharacterCreation.Select 3");
        Assert.Equal(0, Selector.selectionIndex);
        Assert.Empty(play.Errors.ToString());
    }

    [Fact]
    public void Camera_eases_to_its_target()
    {
        var play = new Play("TopDown");
        play.Run("set Camera CameraTopDown.targetX 10", "set Camera CameraTopDown.targetY 5", "wait 0.02");
        var camera = Play.Object("Camera").transform.position;
        // After one 0.02 s step the camera has covered 8 × 0.02 of the way to x 10, that is 1.6,
        // with z kept at -200.
        Assert.Equal(10 * 8 * 0.02f, camera.x, 3);
        Assert.Equal(-200, camera.z);

        play.Run("wait 3");
        Assert.Equal(5, Play.Object("Camera").transform.position.y, 2);
    }

    [Fact]
    public void Cut_scene_ends_into_the_next_scene()
    {
        var play = new Play("CutScene");
        play.Run("wait 1.9");
        Assert.Equal("CutScene", Application.loadedLevelName);
        play.Run("wait 0.2");
        // The cut scene switches to Select between 1.9 s and 2.1 s.
        Assert.Equal("Select", Application.loadedLevelName);
    }

    [Fact]
    public void Bouncy_block_sounds_only_when_feet_land()
    {
        var play = new Play("Level1");
        play.Run("trigger BouncyBlock Player", "trigger BouncyBlock PlayerFeet");
        // Only the PlayerFeet trigger plays the block's sound; the Player trigger does not.
        Assert.Equal(1, Play.Get<AudioSource>("BouncyBlock").plays);
    }

    [Fact]
    public void Touch_scrollbar_drives_the_axis_the_player_walks_by()
    {
        var play = new Play("Level1");
        play.Run("call Scrollbar InputAxisScrollbar.HandleInput 0.75", "wait 0.1");
        // A scrollbar value of 0.75 gives half the full-axis walking speed of 20, that is 10.
        Assert.Equal(0.5f * 20, Play.Get<Rigidbody2D>("Player").velocity.x, 3);
    }

    [Fact]
    public void A_wrong_command_says_so_in_one_line_and_the_example_goes_on()
    {
        var play = new Play("Level1");
        play.Run("jump", "show Nobody", "set Player HealthManager.nothing 1", "set Player HealthManager.health x", "show Scrollbar");
        var lines = play.Output.ToString().Trim().Split('\n');
        // Each bad command writes one line and the rest still run; index 0 belongs to the
        // constructor's level load and index 4, for the unparsable value x, is not checked.
        Assert.Equal(new[] { "no command jump", "no object Nobody", "HealthManager has no field nothing" }, lines[1..4]);
        Assert.StartsWith("Scrollbar: active", lines[5]);
    }
}
