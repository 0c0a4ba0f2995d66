/*
 * Checks the scissor lift scenario: a timed cut scene that hands over control at its end or on a
 * skip, limits on the height clip and platform slide, camera switching, sound choice, and
 * height-dependent drag and pothole guards. It also covers three target stages that pause time
 * until OK is clicked, and the final summary of collisions and elapsed time. Most tests start from
 * LoadSkipped; one uses the scene as loaded and one uses the Extras scene.
 */
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScissorLiftTests : SceneTest
{
    /// <summary>Loads Scenario_01 and skips the cut scene once its message shows.</summary>
    static void LoadSkipped()
    {
        Load("Scenario_01");
        // 1.2 s is 72 frames. Clearing output after the skip leaves each test only its own lines.
        Run(1.2f);
        Hold("SkipIntro");
        Frames();
        Host.Output.Clear();
    }

    [Fact]
    public void CutSceneFillsItsMessagePlaysVoicesAndPathsByItsEventsThenHandsOver()
    {
        Load("Scenario_01");
        Frames();
        // After one frame the message screen holds the title, and movement stays off until the
        // hand-over.
        Assert.Equal("Scissor Lift Operations - Scenario 1 - Proper Platform Positioning", Get<Text>("MessageScreen").text);
        Assert.False(Get<scissorMovement>("scissor_lift").enabled);
        // The event times add up: voice 1 by 1.1 s, the message hidden with voice 2 and the skip
        // button by 6.7 s, Path_2 replacing Path_1 by 14.7 s, voices 4 and 5 with Path_4 by 30.7
        // s, and Event_END by 46.7 s.
        Run(1.1f);
        Assert.True(Logged("sound: opening_voice_1 (volume 1)"));
        Assert.True(Find("MessageScreen").activeSelf);

        Run(5.6f);
        Assert.False(Find("MessageScreen").activeSelf);
        Assert.True(Logged("sound: opening_voice_2 (volume 1)"));
        Assert.True(Find("SkipButton").activeSelf);
        Assert.False(Find("Path_2").activeSelf);
        Run(8);
        Assert.True(Find("Path_2").activeSelf);
        Assert.False(Find("Path_1").activeSelf);
        Run(16);
        Assert.True(Logged("sound: opening_voice_4 (volume 1)"));
        Assert.True(Logged("sound: opening_voice_5 (volume 1)"));
        Assert.True(Find("Path_4").activeSelf);
        Assert.True(Find("EndTarget").activeSelf);
        Assert.False(Find("Path_3").activeSelf);

        Run(16);
        // At the end the FPS camera and its listener take over, the control panel and Path_1 show,
        // and scissorMovement is enabled.
        Assert.True(Logged("Event_END"));
        Assert.False(Get<Camera>("CutSceneCamera").enabled);
        Assert.True(Get<Camera>("FPSCamera").enabled);
        Assert.True(Get<AudioListener>("FPSCamera").enabled);
        Assert.True(Find("ControlPanel").activeSelf);
        Assert.True(Find("Path_1").activeSelf);
        Assert.False(Find("TransparentPlatform2").activeSelf);
        Assert.True(Get<scissorMovement>("scissor_lift").enabled);

        // The start time sent to DummyBox4 is what the summary counts from.
        Run(60);
        // Run(60) is 3600 frames, which the summary shows as 1 min.
        Trigger("OnTriggerEnter", "DummyBox4", "LiftControlBox");
        Assert.Contains("Elapsed Time = 1 min", Host.GuiTexts);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ASkipEndsTheCutSceneOnceAndSilencesItsLaterEvents(bool byKey)
    {
        Load("Scenario_01");
        // The key and the OnClickSkip message must each end the cut scene within one frame.
        Run(2);
        if (byKey)
            Hold("SkipIntro");
        else
            Find("CutSceneCamera").SendMessage("OnClickSkip");
        Frames();
        Assert.False(Find("MessageScreen").activeSelf);
        Assert.True(Logged("Event_END"));
        Assert.True(Get<Camera>("FPSCamera").enabled);
        Assert.True(Get<ScissorCameraSwitch>("CameraSwitch").enabled);

        Host.Output.Clear();
        // 45 s more runs past the 46.7 s at which an unskipped scene logs Event_END, so any
        // cut-scene event still firing would appear in the output.
        Run(45);
        Assert.Empty(Host.Output);
        Assert.True(Find("Path_1").activeSelf);
    }

    [Fact]
    public void LiftHeightClampsTheClipAndSetsDriveForceAndThePlatformSlidesWithinItsRange()
    {
        LoadSkipped();
        AnimationState height = Get<Animation>("scissor_lift")["ScissorLiftUp"];
        var vehicle = Get<VehicleController>("scissor_lift");
        // The clip speed starts at 0.3. 720 frames of y end the clip at time 10 with speed 0 and
        // drive force 1000, and 1500 frames of u bring it back to time 0 and force 500.
        Assert.Equal(0.3f, height.speed);

        Hold("y", 720);
        Assert.Equal(10, height.time, 1);
        Assert.Equal(0, height.speed);
        Assert.Equal(1000, vehicle.maxDriveForce);
        Hold("u", 1500);
        Assert.Equal(0, height.time, 1);
        Assert.Equal(500, vehicle.maxDriveForce);

        Transform platform = Find("platform").transform;
        // The platform stops at -8 under o and at 0 under i. TriggerBox2 shows while the platform
        // is out and hides between 150 and 210 frames of i from -8.
        Hold("o", 360);
        Assert.True(Find("TriggerBox2").activeSelf);
        Hold("o", 240);
        Assert.Equal(-8, platform.localPosition.x);
        Hold("i", 150);
        Assert.True(Find("TriggerBox2").activeSelf);
        Hold("i", 60);
        Assert.False(Find("TriggerBox2").activeSelf);
        Hold("i", 600);
        Assert.Equal(0, platform.localPosition.x);
    }

    [Fact]
    public void TwoPlatformVariantSetsSpeedPerPressAndClampsBothPlatforms()
    {
        Load("Extras");
        Frames();
        AnimationState height = Get<Animation>("TwinLift")["TwinLiftUp"];
        // The twin clip speed is 0.3 only while n is held; after release, and after m, it reads 0.
        Host.Held.Add("n");
        Frames();
        Assert.Equal(0.3f, height.speed, 3);
        Host.Held.Remove("n");
        Frames();
        Assert.Equal(0, height.speed);
        Hold("m", 3);
        Assert.Equal(0, height.speed);

        // 600 frames of o leave both platforms at -8.
        Hold("o", 600);
        Assert.Equal(-8, Find("platformA").transform.localPosition.x);
        Assert.Equal(-8, Find("platformB").transform.localPosition.x);
    }

    [Fact]
    public void CamerasCycleOnFire7AndNumberKeysPickOneWithOneListener()
    {
        LoadSkipped();
        // After the skip, Fire7 goes from FPS to the follow camera and then to the third-person
        // camera, and key 1 returns to FPS.
        Hold("Fire7");
        AssertView("FollowCamera");
        Hold("Fire7");
        AssertView("TPSCamera");
        Hold("1");
        AssertView("FPSCamera");
        // The cycle goes on from the camera a number key picked.
        Hold("Fire7");
        AssertView("FollowCamera");
        Hold("3");
        AssertView("TPSCamera");
    }

    static void AssertView(string camera)
    {
        // Among the three cameras, exactly the named one and its listener are enabled.
        foreach (string name in new[] { "FPSCamera", "TPSCamera", "FollowCamera" })
        {
            Assert.Equal(name == camera, Get<Camera>(name).enabled);
            Assert.Equal(name == camera, Get<AudioListener>(name).enabled);
        }
    }

    [Fact]
    public void SoundsFollowMovementHeightKeysAndHorn()
    {
        LoadSkipped();
        var sounds = Get<ScissorSounds>("scissor_lift");
        // Driving with the platform low plays the down-move sound. Moving platform_back to world y
        // 12 switches to the up-move sound, and letting go of the axis stops it.
        Host.Axes["Vertical"] = 1;
        Frames();
        Assert.True(sounds.MoveWhileDownAudio.isPlaying);
        Find("platform_back").transform.position = new Vector3(0, 12, 0);
        Frames();
        Assert.True(sounds.MoveWhileUpAudio.isPlaying);
        Assert.False(sounds.MoveWhileDownAudio.isPlaying);
        Host.Axes.Clear();
        Frames();
        Assert.False(sounds.MoveWhileUpAudio.isPlaying);

        // Holding u here plays the full-height lift sound instead of the normal one, and it stops
        // on release.
        Host.Held.Add("u");
        Frames();
        Assert.True(sounds.LiftUpFullAudio.isPlaying);
        Assert.False(sounds.LiftUpAudio.isPlaying);
        Host.Held.Clear();
        Frames();
        Assert.False(sounds.LiftUpFullAudio.isPlaying);

        Hold("d");
        Assert.True(Logged("sound: platform_down (volume 1)"));
        Assert.False(sounds.PlatformDownAudio.isPlaying);

        // Holding f loops the horn. On release the loop flag clears and the current play ends
        // within 2 s; output is cleared so that the next press's sound is read on its own.
        Host.Held.Add("f");
        Frames();
        Assert.True(sounds.HornAudio.loop);
        Host.Held.Clear();
        Frames();
        Assert.False(sounds.HornAudio.loop);
        Assert.True(sounds.HornAudio.isPlaying);
        Run(2);
        Assert.False(sounds.HornAudio.isPlaying);
        Host.Output.Clear();
        Hold("f");
        Assert.True(Logged("sound: horn (volume 1)"));
    }

    [Fact]
    public void DragAndPotholeGuardsChangeAbovePlatformHeight12Point3()
    {
        Load("Scenario_01");
        Transform platformBack = Find("platform_back").transform;
        Transform left = Find("PotholeGuard_Left").transform, right = Find("PotholeGuard_Right").transform;
        // One frame at each height: 12.2 gives drag 3 and 12.4 gives drag 6, and the two guards
        // trade the asserted local rotations.
        platformBack.localPosition = new Vector3(0, 12.2f, 0);
        Frames();
        Assert.Equal(3, Get<Rigidbody>("scissor_lift").drag);
        Assert.Equal(Quaternion.Euler(0, 90, 270), left.localRotation);
        Assert.Equal(Quaternion.Euler(270, 0, 0), right.localRotation);

        platformBack.localPosition = new Vector3(0, 12.4f, 0);
        Frames();
        Assert.Equal(6, Get<Rigidbody>("scissor_lift").drag);
        Assert.Equal(Quaternion.Euler(270, 270, 90), left.localRotation);
        Assert.Equal(Quaternion.Euler(0, 90, 270), right.localRotation);
    }

    [Fact]
    public void TargetsPauseUntilOkThenPlaceTheLiftAndShowTheNextStage()
    {
        LoadSkipped();
        // A Pole entering the target is recorded by name but shows no GUI; only LiftControlBox
        // reaches the target.
        Trigger("OnTriggerEnter", "TransparentLiftTrigger_1", "Pole");
        Assert.Empty(Host.GuiTexts);
        Assert.Equal("Pole", Get<TransparentLiftTrigger_1>("TransparentLiftTrigger_1").colliderName);

        Trigger("OnTriggerEnter", "TransparentLiftTrigger_1", "LiftControlBox");
        Assert.True(Logged("sound: target_reached (volume 1)"));
        Assert.Contains("TARGET 1 of 3", Host.GuiTexts);
        Assert.False(Find("TransparentPlatform1").activeSelf);
        // While the target message is up, Time.time is unchanged over 120 frames.
        float pausedAt = Time.time;
        Run(2);
        Assert.Equal(pausedAt, Time.time);

        // OK restores time scale 1 and places the lift at (-20, 1.75, 15), yaw 180, with the clip
        // at time 5. It then shows the second stage and hides the first trigger.
        ClickOkAndRepaint(Get<TransparentLiftTrigger_1>("TransparentLiftTrigger_1"));
        Assert.Equal(1, Time.timeScale);
        Transform lift = Find("scissor_lift").transform;
        Assert.Equal("(-20, 1.75, 15)", lift.localPosition.ToString());
        Assert.Equal(180, lift.localEulerAngles.y, 3);
        Assert.Equal(5, Get<Animation>("scissor_lift")["ScissorLiftUp"].time, 1);
        Assert.True(Find("TransparentPlatform2").activeSelf && Find("DummyBox2").activeSelf && Find("Path_2").activeSelf);
        Assert.False(Find("TransparentLiftTrigger_1").activeSelf);
        Assert.Empty(Host.GuiTexts);

        // The lift is turned to yaw 90 first, so the check after OK shows that the placement sets
        // yaw 180.
        lift.localEulerAngles = new Vector3(0, 90, 0);
        Trigger("OnTriggerEnter", "TransparentLiftTrigger_2", "LiftControlBox");
        Assert.Contains("TARGET 2 of 3", Host.GuiTexts);
        Assert.Equal(0, Time.timeScale);
        ClickOkAndRepaint(Get<TransparentLiftTrigger_2>("TransparentLiftTrigger_2"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(180, lift.localEulerAngles.y, 3);
        Assert.True(Find("TransparentPlatform3").activeSelf && Find("DummyBox3").activeSelf && Find("Path_3").activeSelf);
        Assert.False(Find("TransparentPlatform2").activeSelf || Find("Path_2").activeSelf || Find("TransparentLiftTrigger_2").activeSelf);
    }

    /// <summary>Clicks OK, then runs the repaint pass that Unity gives OnGUI after the click's own pass in that frame.</summary>
    static void ClickOkAndRepaint(MonoBehaviour target)
    {
        Host.Click("OK");
        Frames();
        // GetMethod finds a non-public instance OnGUI on the target's runtime type; if there is
        // none it returns null and Invoke throws.
        target.GetType().GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
        Frames();
    }

    [Fact]
    public void FinalTargetSummarisesCollisionsAndTimeAndReturnsToTheMenu()
    {
        LoadSkipped();
        // Worker contacts count each enter, so enter, exit, enter gives 2, while one Pole enter
        // gives 1. Both texts clear once every contact has exited.
        Host.Collide("OnCollisionEnter", Find("scissor_lift"), Find("Worker"));
        Frames();
        Assert.Contains("Worker Collision Detected", Host.GuiTexts);
        Assert.True(Logged("sound: collision (volume 1)"));
        Assert.NotNull(Get<AudioSource>("scissor_lift"));
        Host.Collide("OnCollisionExit", Find("scissor_lift"), Find("Worker"));
        Host.Collide("OnCollisionEnter", Find("scissor_lift"), Find("Worker"));
        Host.Collide("OnCollisionEnter", Find("scissor_lift"), Find("Pole"));
        Frames();
        Assert.Contains("Collision Detected", Host.GuiTexts);
        // The worker's contact ends while the pole's goes on.
        Host.Collide("OnCollisionExit", Find("scissor_lift"), Find("Worker"));
        Host.Collide("OnCollisionExit", Find("scissor_lift"), Find("Pole"));
        Frames();
        Assert.Empty(Host.GuiTexts);
        Assert.Equal(2, Get<CollisionCounter>("DummyBox4").workerCollisionTotal);
        Assert.Equal(1, Get<CollisionCounter>("DummyBox4").liftCollisionTotal);

        // 90 s, or 5400 frames, shows as 1.5 min. The summary lines must appear in exactly this
        // order.
        Run(90);
        Trigger("OnTriggerEnter", "DummyBox4", "LiftControlBox");
        Assert.Equal(new[] { "SCENARIO 1 COMPLETE", "Lift Collisions = 1", "Worker Collisions = 2", "Elapsed Time = 1.5 min", "Main Menu" }, Host.GuiTexts);
        Assert.False(Find("Path_4").activeSelf || Find("EndTarget").activeSelf);

        // Main Menu returns to the menu scene, so the scenario's objects are gone.
        Click("Main Menu");
        Assert.NotNull(Find("MainMenu"));
        Assert.Null(Find("DummyBox4"));
    }
}
