/*
 * Checks the boom lift scene by holding named buttons and axes for counted 1/60 s frames through
 * the SceneTest helpers, then reading joint rotations, the drive's top speed, camera and audio
 * flags, and output lines such as "sound: lift_up (volume 0.2)" or "Message: Collided". Hazard
 * tests send trigger messages between named objects and read the lift's flags and message objects.
 * The goal test sends GoalComplete messages to the game manager. The last test starts a second
 * copy of the program as a network client and compares what it shows with the master's transforms.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class BoomLiftTests : SceneTest
{
    static LiftController LoadLift()
    {
        // Run rounds 0.2 s to 12 frames, so the scene has stepped before the controller is fetched
        // and driven.
        Load("BoomLift");
        Run(0.2f);
        return Get<LiftController>("boom_lift");
    }

    [Fact]
    public void BoomStartsLoweredAndClampsAt55LoweredAnd0Point5RaisedAcrossZero()
    {
        LiftController lift = LoadLift();
        // At load the boom sits at 55 degrees about x, to two places, and arm3 holds an exact
        // local pitch of 59.
        Assert.Equal(55, lift.arm1Rotator.eulerAngles.x, 2);
        Assert.Equal(Quaternion.Euler(59, 0, 0), lift.arm3Rotator.localRotation);

        // Fire1 lowers and Fire2 raises. Holding Fire1 at the lowered limit leaves the angle at 55
        // and the top speed at 4.8.
        Hold("Fire1", 30);
        Assert.Equal(55, lift.arm1Rotator.eulerAngles.x, 3);
        Assert.Equal(4.8f, lift.carController.m_Topspeed);
        Assert.True(lift.liftIsLowered);

        // 480 frames are 8 seconds of Fire2, enough to carry the boom from 55 to the raised clamp
        // of 0.5, where the top speed drops to 0.5.
        Hold("Fire2", 480);
        Assert.Equal(0.5f, lift.arm1Rotator.eulerAngles.x, 3);
        Assert.Equal(0.5f, lift.carController.m_Topspeed);
        Assert.True(Logged("sound: lift_up (volume 0.2)"));
        // A long frame carries the angle past 0 to about 356; it still reads as past the limit.
        Host.Held.Add("Fire2");
        Host.Step(0.5f);
        Host.Held.Clear();
        Assert.Equal(0.5f, lift.arm1Rotator.eulerAngles.x, 3);

        // From 0.5, 360 frames (6 s) of Fire1 bring the angle to about 53, which no longer counts
        // as lowered. At that rate 30 more frames would pass 55, so the clamp stops the boom there
        // and the 4.8 top speed returns.
        Hold("Fire1", 360);
        Assert.Equal(53, lift.arm1Rotator.eulerAngles.x, 0);
        Assert.False(lift.liftIsLowered);
        Hold("Fire1", 30);
        Assert.Equal(55, lift.arm1Rotator.eulerAngles.x, 3);
        Assert.Equal(4.8f, lift.carController.m_Topspeed);
    }

    [Fact]
    public void BodyAndCabTurnAtTheirVolumesAndTheCabStopsHoldIt()
    {
        LiftController lift = LoadLift();
        // Fire3 leaves arm1 at yaw 348.75 after 60 frames, and Fire4 then turns it 5.625 degrees
        // back in 30 frames, the same rate the other way. The two keys share the gear sound, at
        // volumes 0.015 and 0.15.
        Axis("Fire3", 1, 60);
        Assert.Equal(348.75f, Find("arm1").transform.eulerAngles.y, 2);
        Assert.True(Logged("sound: gear (volume 0.015)"));
        Axis("Fire4", 1, 30);
        Assert.Equal(354.375f, Find("arm1").transform.eulerAngles.y, 2);
        Assert.True(Logged("sound: gear (volume 0.15)"));

        Quaternion cab = lift.cabRotator.localRotation;
        // Fire5 turns the cab with its own sound at 0.05, and the camera track is then read 1.5
        // above the cab pivot in world y.
        Axis("Fire5", 1, 30);
        Assert.NotEqual(cab, lift.cabRotator.localRotation);
        Assert.True(Logged("sound: cab_rotate (volume 0.05)"));
        Assert.Equal(lift.cabRotator.position.y + 1.5f, lift.cameraTrack.position.y, 3);

        // With both cab stops set, 30 frames each way must leave the cab unchanged and its sound
        // stopped. The axis switches from 1 to -1 with no release frame between.
        lift.stopCabRight = lift.stopCabLeft = true;
        cab = lift.cabRotator.localRotation;
        Host.Axes["Fire5"] = 1;
        Frames(30);
        Host.Axes["Fire5"] = -1;
        Frames(30);
        Assert.Equal(cab, lift.cabRotator.localRotation);
        Assert.False(lift.audioCabRot.isPlaying);
    }

    [Fact]
    public void TiltAndArmExtensionStopAtTheirLimits()
    {
        LiftController lift = LoadLift();
        // 600 frames of g tilt arm5 into 271.8–272, and 1200 frames of b bring it into 355–355.2,
        // so each direction ends at a limit rather than running on.
        Hold("g", 600);
        Assert.InRange(lift.arm5Rotator.eulerAngles.x, 271.8f, 272);
        Hold("b", 1200);
        Assert.InRange(lift.arm5Rotator.eulerAngles.x, 355, 355.2f);

        // Fire6 extends the arm to local y -0.5 and retracts it to -1.2, each to four places. The
        // extend sound has stopped by the release frame that Axis adds.
        Axis("Fire6", 1, 240);
        Assert.Equal(-0.5f, lift.armExtended.localPosition.y, 4);
        Assert.True(Logged("sound: arm_extend (volume 0.1)"));
        Assert.False(lift.audioArmEx.isPlaying);
        Axis("Fire6", -1, 240);
        Assert.Equal(-1.2f, lift.armExtended.localPosition.y, 4);
    }

    [Theory]
    [InlineData(LiftController.ArmRotatorType.none, false, false)]
    [InlineData(LiftController.ArmRotatorType.manual, true, false)]
    [InlineData(LiftController.ArmRotatorType.automatic, false, true)]
    public void Arm4FollowsGInManualModeAndTheBoomInAutomaticMode(LiftController.ArmRotatorType mode, bool byG, bool byBoom)
    {
        // Only manual mode lets g move arm4, and only automatic mode lets raising the boom move
        // it; with none, neither does. Each step compares against the rotation captured just
        // before it.
        LiftController lift = LoadLift();
        lift.armRotatorType = mode;
        Quaternion arm4 = lift.arm4Rotator.localRotation;
        Hold("g", 30);
        Assert.Equal(byG, !arm4.Equals(lift.arm4Rotator.localRotation));
        arm4 = lift.arm4Rotator.localRotation;
        Hold("Fire2", 30);
        Assert.Equal(byBoom, !arm4.Equals(lift.arm4Rotator.localRotation));
    }

    [Fact]
    public void HornAndCamerasAnswerTheirButtons()
    {
        LiftController lift = LoadLift();
        // Fire7 steps the cameras: from the start it reaches the follow camera, from the
        // third-person camera picked by key 3 it reaches the first-person one, and from there it
        // goes back to the follow camera.
        Hold("Fire8");
        Assert.True(Logged("sound: horn (volume 1)"));
        Hold("Fire7");
        Assert.True(lift.folCamera.enabled && !lift.fpsCamera.enabled && !lift.tpsCamera.enabled);
        Hold("3");
        Assert.True(lift.tpsCamera.enabled && !lift.folCamera.enabled);
        Hold("Fire7");
        Assert.True(lift.fpsCamera.enabled && !lift.tpsCamera.enabled && !lift.folCamera.enabled);
        Hold("Fire7");
        Assert.True(lift.folCamera.enabled && !lift.fpsCamera.enabled);
    }

    [Fact]
    public void BaseDrivesUnderInputCappedByTheTopSpeedTheBoomSets()
    {
        LiftController lift = LoadLift();
        var body = Get<Rigidbody>("boom_lift");
        // 300 frames (5 s) of full Vertical bring forward speed into 4.7–4.8, just under the
        // lowered top speed, and carry the lift past z 10.
        Axis("Vertical", 1, 300);
        Assert.InRange(body.velocity.z, 4.7f, 4.8f);
        Assert.True(lift.transform.position.z > 10);

        // 30 frames of Fire2 lift the boom off its lowered stop. Driving then stays within
        // 0.4–0.5, under the raised cap of 0.5, and 60 frames of Horizontal turn the lift to yaw
        // 30.
        Hold("Fire2", 30);
        Axis("Vertical", 1, 60);
        Assert.InRange(body.velocity.magnitude, 0.4f, 0.5f);
        Axis("Horizontal", 1, 60);
        Assert.Equal(30, lift.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void HazardsStopTheLiftWithOneMessageAtATime()
    {
        LiftController lift = LoadLift();
        // A stay against the ground sets hitCage, shows the Collided message with the hit sound,
        // enables the EventSystem and mutes the gear. Fire2 then leaves arm1 still.
        Trigger("OnTriggerStay", "LiftCageTrigger", "ground");
        Assert.True(lift.hitCage);
        Assert.True(Logged("Message: Collided"));
        Assert.True(Logged("sound: hit (volume 1)"));
        Assert.True(Find("MessageCollided").activeSelf);
        Assert.True(Get<EventSystem>("EventSystem").enabled);
        Assert.True(lift.audioGear.mute);
        Quaternion arm1 = lift.arm1Rotator.localRotation;
        Hold("Fire2", 30);
        Assert.Equal(arm1, lift.arm1Rotator.localRotation);

        // A second hazard logs nothing while the first message shows. Once the game manager gets
        // DisableMessage, the same stay shows the Electrical message.
        Trigger("OnTriggerStay", "LiftCageTrigger", "electrical");
        Assert.False(Logged("Message: Electrical"));
        Find("GameManager").SendMessage("DisableMessage");
        Trigger("OnTriggerStay", "LiftCageTrigger", "electrical");
        Assert.True(Logged("Message: Electrical"));
        Assert.True(Find("MessageElectrical").activeSelf);
    }

    [Fact]
    public void APersonHitFiresOncePerContactAndOnMessageCompleteRestores()
    {
        LiftController lift = LoadLift();
        // After DisableMessage, output is cleared, so only new lines count. A further stay stays
        // silent until an exit logs the reset, and the next stay shows Collided again.
        Trigger("OnTriggerStay", "LiftCageTrigger", "collider");
        Assert.True(lift.hitPlayer);
        Assert.True(Get<AudioSource>("boom_lift").mute);
        Find("GameManager").SendMessage("DisableMessage");
        Host.Output.Clear();
        Trigger("OnTriggerStay", "LiftCageTrigger", "collider");
        Assert.False(Logged("Message: Collided"));
        Trigger("OnTriggerExit", "LiftCageTrigger", "collider");
        Assert.True(Logged("Resetting trigger now"));
        Trigger("OnTriggerStay", "LiftCageTrigger", "collider");
        Assert.True(Logged("Message: Collided"));

        // OnMessageComplete clears hitPlayer, unmutes both sources and lets Fire2 move the boom
        // again.
        Find("LiftCageTrigger").SendMessage("OnMessageComplete");
        Assert.False(lift.hitPlayer || Get<AudioSource>("boom_lift").mute || lift.audioGear.mute);
        Quaternion arm1 = lift.arm1Rotator.localRotation;
        Hold("Fire2", 30);
        Assert.NotEqual(arm1, lift.arm1Rotator.localRotation);
    }

    [Fact]
    public void TravelEndBlocksLoweringUntilLeft()
    {
        LiftController lift = LoadLift();
        // The boom is raised first so that Fire1 has room to lower it; at the lowered clamp Fire1
        // would leave it still whatever the trigger did.
        Hold("Fire2", 60);
        Trigger("OnTriggerStay", "LiftEndTrigger", "liftstart");
        Quaternion arm1 = lift.arm1Rotator.localRotation;
        Hold("Fire1", 30);
        Assert.Equal(arm1, lift.arm1Rotator.localRotation);
        Trigger("OnTriggerExit", "LiftEndTrigger", "liftstart");
        Hold("Fire1", 30);
        Assert.NotEqual(arm1, lift.arm1Rotator.localRotation);
    }

    [Fact]
    public void TheRequiredGoalCountShowsTheCompletionTriggerThatStopsTheLift()
    {
        LiftController lift = LoadLift();
        GameObject manager = Find("GameManager");
        // Four GoalComplete messages leave the completion trigger hidden and six show it. The
        // all-goals line must then appear exactly once in the output.
        for (int i = 0; i < 4; i++)
            manager.SendMessage("GoalComplete");
        Assert.False(Find("goal_complete_trigger").activeSelf);
        manager.SendMessage("GoalComplete");
        manager.SendMessage("GoalComplete");
        Assert.True(Find("goal_complete_trigger").activeSelf);
        Assert.Single(Host.Output, "TODO: All goals completed. Go back to start!");
        Assert.True(Get<EventSystem>("EventSystem").enabled);

        // Entering the shown trigger disables and mutes the lift and shows Goals Completed, with
        // no hit sound.
        Trigger("OnTriggerEnter", "GoalCompleteTrigger", "goal_complete_trigger");
        Assert.False(lift.enable);
        Assert.True(Get<AudioSource>("boom_lift").mute);
        Assert.True(Logged("Message: Goals Completed!"));
        Assert.True(Find("MessageGoalsCompleted").activeSelf);
        Assert.False(Logged("sound: hit (volume 1)"));
    }

    [Fact]
    public void HelpTogglesOnHAndHighlightersFollowHoverSelectAndToggle()
    {
        // h toggles the help panel, and the help sound is logged on the first press.
        Load("BoomLift");
        Frames();
        Hold("h");
        Assert.True(Find("HelpPanel").activeSelf);
        Assert.True(Logged("sound: help (volume 1)"));
        Hold("h");
        Assert.False(Find("HelpPanel").activeSelf);

        // EventSystem.current returns only an enabled system whose object is active, so the system
        // is enabled first. MovePointer and SetSelectedGameObject then call the button's handlers
        // directly.
        Get<EventSystem>("EventSystem").enabled = true;
        GameObject button = Find("MessageButton");
        EventSystem.current.MovePointer(button, true);
        Frames();
        // Hover gives colour (1, 0.8, 0) with the hover sprite, leaving gives white with the
        // normal sprite, and selection gives grey with the pressed sprite. Each is read a frame
        // after its event.
        Assert.Equal(new Color(1, 0.8f, 0), Get<Text>("MessageButton").color);
        Assert.Equal("button_hover", Get<Image>("MessageButton").sprite.name);
        EventSystem.current.MovePointer(button, false);
        Frames();
        Assert.Equal(Color.white, Get<Text>("MessageButton").color);
        Assert.Equal("button_normal", Get<Image>("MessageButton").sprite.name);
        EventSystem.current.SetSelectedGameObject(button);
        Frames();
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Get<Text>("MessageButton").color);
        Assert.Equal("button_pressed", Get<Image>("MessageButton").sprite.name);

        Get<Toggle>("OptionToggle").isOn = true;
        Frames();
        Assert.Equal(new Color(1, 0.8f, 0), Get<Text>("OptionToggle").color);
        Get<Toggle>("OptionToggle").isOn = false;
        Frames();
        Assert.Equal(Color.white, Get<Text>("OptionToggle").color);
    }

    [Fact]
    public void ANetworkClientKeepsTheWhitelistAndMirrorsTheMastersMoves()
    {
        // The finally block clears Scenes.Network and reloads the scene, so a failed assertion
        // still leaves later tests running without the network.
        Scenes.Network = true;
        try
        {
            LiftController lift = LoadLift();
            // Both pipes are redirected so the test can send the client commands and read its
            // lines.
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll") + " BoomLift --network")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using Process client = Process.Start(start);
            client.StandardInput.WriteLine("wait 0.5");
            Assert.Equal("network: client of 127.0.0.1:4296", client.StandardOutput.ReadLine());
            System.Threading.Thread.Sleep(500);

            Hold("Fire2", 60);
            Axis("Fire6", 1, 60);
            // Closing the client's input ends its command stream. ReadToEnd runs before
            // WaitForExit, which allows 20 s.
            client.StandardInput.WriteLine("wait 1");
            client.StandardInput.WriteLine("show boom_lift");
            client.StandardInput.WriteLine("show arm1");
            client.StandardInput.WriteLine("show arm_extended");
            client.StandardInput.Close();
            string shown = client.StandardOutput.ReadToEnd();
            Assert.True(client.WaitForExit(20000));

            // The client's arm1 line must carry the master's world position and Euler angles. Its
            // components must include TransformSync but not LiftController or Rigidbody.
            Assert.Contains("arm1: active True, position " + lift.arm1Rotator.position + ", euler " + lift.arm1Rotator.eulerAngles, shown);
            Assert.Contains("local " + lift.armExtended.localPosition, shown);
            Assert.Contains("TransformSync", shown);
            Assert.DoesNotContain("LiftController", shown);
            Assert.DoesNotContain("Rigidbody", shown);
        }
        finally
        {
            Scenes.Network = false;
            Load("BoomLift");
        }
    }
}
