/*
 * Checks the Extras scene's smaller scripts: key-driven lifts, elevator and platform, a target
 * count that spawns a power cell and a win sequence, a projectile shooter with escape to quit,
 * timed texts, an arrow trigger, a slider and a worker collision box. Results are read from
 * transforms, animation states, GUI texts and output lines.
 */
using UnityEngine;
using Xunit;

public class ExtrasTests : SceneTest
{
    [Fact]
    public void OtherLiftControlsMoveOrAnimateWithinTheirLimits()
    {
        Load("Extras");
        Frames();
        Transform animated = Find("AnimatedLift").transform, lift = Find("Lift").transform, platform = Find("Platform").transform;
        Animation animation = Get<Animation>("AnimatedLift");
        // With the animated lift just under its bottom, i logs the press and the minimum-height
        // line and starts no LiftDown clip.
        animated.localPosition = new Vector3(0, -9.97f, 0);
        Hold("i");
        Assert.True(Logged("i was pushed.") && Logged("Lift is at minimum height."));
        Assert.False(animation.IsPlaying("LiftDown"));
        // Each held frame moves Lift by 0.1: five frames of u give 0.5, and three of j take 30.03
        // to 29.73. The platform's o and l keys step it by 0.1 the same way.
        Hold("u", 5);
        Assert.True(animation.IsPlaying("LiftUp"));
        Assert.Equal(0.5f, lift.localPosition.y, 4);
        Assert.True(Get<Animation>("Elevator").IsPlaying("ElevatorUp"));
        animated.localPosition = Vector3.zero;
        Hold("i");
        Assert.True(animation.IsPlaying("LiftDown") && !animation.IsPlaying("LiftUp"));

        Host.Output.Clear();
        // With both objects at 30.03, one held frame of u logs exactly two maximum-height lines
        // and leaves Lift where it is.
        animated.localPosition = lift.localPosition = new Vector3(0, 30.03f, 0);
        Hold("u");
        Assert.Equal(2, Host.Output.FindAll(line => line == "Lift is at maximum height.").Count);
        Assert.Equal(30.03f, lift.localPosition.y);
        Hold("j", 3);
        Assert.Equal(29.73f, lift.localPosition.y, 3);

        Hold("o", 5);
        Assert.Equal(0.5f, platform.localPosition.z, 4);
        platform.localPosition = new Vector3(0, 0, 6.95f);
        Hold("o");
        Assert.True(Logged("Platform is out all the way."));
        Hold("l");
        Assert.Equal(6.85f, platform.localPosition.z, 4);

        Hold("Down");
        Assert.True(Get<Animation>("Elevator").IsPlaying("ElevatorDown"));
        Assert.True(Logged("p was pushed"));
    }

    [Fact]
    public void ThreeTargetsGiveAPowerCellWhosePickupPlaysTheWinThenTheFader()
    {
        Load("Extras");
        // CoconutWin's fields are static and outlive earlier loads, so they are reset before the
        // frames that spawn the cell. The target count reads 0 two frames later.
        CoconutWin.haveWon = false;
        CoconutWin.targets = 3;
        Frames(2);
        Assert.True(Logged("sound: targets_down (volume 1)"));
        Assert.Equal(0, CoconutWin.targets);
        Assert.Null(Find("powerCell"));
        GameObject cell = Find("PowerCell(Clone)");
        Assert.Equal("(-1, 1, 0)", cell.transform.position.ToString());
        float turned = cell.transform.eulerAngles.y;
        // The cell turns 50 degrees in 30 frames, which is 100 degrees a second.
        Frames(30);
        Assert.Equal(turned + 50, cell.transform.eulerAngles.y, 1);

        Trigger("OnTriggerEnter", "PowerCell(Clone)", "Player");
        Assert.DoesNotContain(Host.Output, line => line.StartsWith("error"));
        Assert.True(Logged("sound: win at (0, 1, -5)"));
        Assert.NotNull(Find("WinSequence(Clone)"));
        Assert.Null(Find("PowerCell(Clone)"));
        // Run(7.9) is 474 frames with no fader yet. Twelve more frames bring it in with pixel
        // inset x at -960.
        Run(7.9f);
        Assert.Null(Find("Fader(Clone)"));
        Run(0.2f);
        Assert.Equal(-960, Get<GUITexture>("Fader(Clone)").pixelInset.x);
        Find("Fader(Clone)").SendMessage("LoadAnim");
        Assert.NotNull(Find("LoadGUI(Clone)"));
    }

    [Fact]
    public void ShooterThrowsAMovingProjectileAndEscapeQuits()
    {
        Load("Extras");
        Frames();
        Hold("Fire1");
        Rigidbody projectile = Get<Rigidbody>("projectile");
        // The projectile leaves at 30 along z and has moved 30 after Run(1), which is 60 frames.
        Assert.Equal("(0, 0, 30)", projectile.velocity.ToString());
        float z = projectile.transform.position.z;
        Run(1);
        Assert.Equal(z + 30, projectile.transform.position.z, 1);

        Assert.False(Host.QuitRequested);
        Hold("escape");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void HintsAndMessagesHideAfterFourSecondsTheArrowHidesAndTheSliderSlides()
    {
        Load("Extras");
        Frames();
        Find("Hint").SendMessage("ShowHint", "Go to the lift");
        Find("CollisionText").SendMessage("HandleShowCollisionText", "Careful");
        Assert.Equal("Go to the lift", Get<GUIText>("Hint").text);
        Assert.Equal("Careful", Get<GUIText>("CollisionText").text);
        // Both texts are still enabled at 3.9 s and disabled by 4.1 s.
        Run(3.9f);
        Assert.True(Get<GUIText>("Hint").enabled && Get<GUIText>("CollisionText").enabled);
        Run(0.2f);
        Assert.False(Get<GUIText>("Hint").enabled || Get<GUIText>("CollisionText").enabled);

        Trigger("OnTriggerEnter", "ArrowTrigger", "Worker");
        Assert.False(Find("Arrow").activeSelf);

        // The scene is reloaded so the slider is read 0.5 s and 1.5 s after a fresh load, at x
        // -0.25 and then exactly 0.5.
        Load("Extras");
        Frames();
        Run(0.5f);
        Assert.Equal(-0.25f, Find("Slider").transform.position.x, 2);
        Run(1);
        Assert.Equal(0.5f, Find("Slider").transform.position.x);
    }

    [Fact]
    public void WorkerCollisionShowsItsBoxAndSoundWhileInContact()
    {
        Load("Extras");
        Frames();
        // The worker's box text and sound show only between the enter and exit contacts.
        Host.Collide("OnCollisionEnter", Find("Worker"), Find("Lift"));
        Frames();
        Assert.True(Logged("sound: worker_hit (volume 1)"));
        Assert.Equal(new[] { "Worker Collision Detected" }, Host.GuiTexts);
        Host.Collide("OnCollisionExit", Find("Worker"), Find("Lift"));
        Frames();
        Assert.Empty(Host.GuiTexts);
    }
}
