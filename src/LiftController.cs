/*
 * Drives a jointed lift vehicle from input in LateUpdate. It raises and lowers arm1 together with
 * its linked arms and brackets, turns the base and the cab, tilts the cab, extends the arm, sounds
 * the horn and switches cameras. It also sets carController's top speed from the lift's position.
 * When a UnityClient exists, every child gets a TransformSync. On non-master clients, each
 * component whose exact type is not whitelisted is destroyed, and this controller is one of them.
 * While the trigger scripts have set hitCage or hitPlayer, only CabAutoBalance keeps running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkRift.Client.Unity;

public class LiftController : MonoBehaviour
{
    public Camera fpsCamera;
    public Camera tpsCamera;
    public Camera folCamera;

    /// <summary>
    /// Rates in degrees (or units) per second, before Val scales them by speedMultiplier.
    /// </summary>
    public float bodyRotatorSpeed = 45f;
    public float arm1RotatorSpeed = 35f;
    public float arm2RotatorSpeed = 38f;
    public float arm3RotatorSpeed = 38f;
    public float arm4RotatorSpeed = 38f;
    public float arm5RotatorSpeed = 38f;
    public float armExtendedSpeed = 0.25f;
    public float cabRotatorSpeed = 10f;
    public float arm1CornerSpeed = 35f;
    public float arm2CornerSpeed = 10f;
    public float arm3CornerSpeed = 10f;
    public float arm4CornerSpeed = 10f;
    public float cameraTrackOffset = 1.5f;

    /// <summary>
    /// Every rotation goes through Val. For example, arm1RotatorSpeed 35 × 0.25 gives an effective
    /// 8.75 degrees per second.
    /// </summary>
    public float speedMultiplier = 0.25f;
    public float speedMin = 0.5f;
    public float speedMax = 4.8f;

    /// <summary>
    /// Bounds on arm5Rotator's world euler x used by CabTilt, in Unity's 0–360 range.
    /// </summary>
    public float arm5RotateMin = 272f;
    public float arm5RotateMax = 355f;

    public CarController carController;
    public Transform bodyRotator;
    public Transform arm1Rotator;
    public Transform arm2Rotator;
    public Transform arm3Rotator;
    public Transform arm4Rotator;
    public Transform arm5Rotator;
    public Transform armExtended;
    public Transform cabRotator;
    public Transform arm1CornerBracket;
    public Transform arm2CornerBracket;
    public Transform arm3CornerBracket;
    public Transform arm4CornerBracket, arm4CornerBracketRoot;
    public Transform cameraTrack;

    /// <summary>
    /// LateUpdate does anything only when enable or skipIntro is true.
    /// </summary>
    public bool enable;
    /// <summary>
    /// Set by LiftCageTrigger. While it is true, all input handling is skipped.
    /// </summary>
    public bool hitCage;
    public bool hitPlayer;
    /// <summary>
    /// Set by LiftEndTrigger while "liftstart" overlaps. It blocks only the Fire1 direction.
    /// </summary>
    public bool isLiftEnd;
    public bool stopCabLeft;
    public bool stopCabRight;
    public bool lockForwardMove;
    public bool autoStopIfNotMove = true;
    public bool skipIntro = true;
    public bool useDebugControls = false;
    public bool startDown = true;
    public bool liftIsLowered = true;

    public AudioSource audioGear;
    public AudioSource audioLiftU;
    public AudioSource audioLiftD;
    public AudioSource audioHorn;
    public AudioSource audioArmEx;
    public AudioSource audioCabRot;

    /// <summary>
    /// 0 is fpsCamera, 1 is folCamera and 2 is tpsCamera, matching the cases in CameraControl.
    /// </summary>
    int cameraId = 0;
    public float speedArmRotatorMultiplier = 0.5f;
    public float speedAdjustRotator4 = 0.25f;
    public float speedAdjustCab = 8.5f;
    /// <summary>
    /// Stays false until Start has waited one frame, so CabAutoBalance does nothing on the first
    /// frame.
    /// </summary>
    bool isCabLockedOn;

    public SteerDirection steerDirection;

    public ArmRotatorType armRotatorType;
    public enum ArmRotatorType { none, manual, automatic }

    /// <summary>
    /// Runs on every enable, so re-enabling the object puts the arms back in the lowered pose when
    /// startDown is set.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(ResetLift());
    }

    IEnumerator Start()
    {
        SetupNetworkingComponents();
        yield return null;
        isCabLockedOn = true;
    }

    /// <summary>
    /// With no UnityClient instance nothing is added or destroyed, so offline play keeps every
    /// component.
    /// </summary>
    void SetupNetworkingComponents()
    {
        if (UnityClient.instance == null)
        {
            return;
        }

        // The true argument includes inactive children, so they get a TransformSync too.
        foreach (var c in GetComponentsInChildren<Transform>(true))
        {
            AddTransformSync(c);
        }

        if (!UnityClient.isMaster)
        {
            foreach (var c in GetComponentsInChildren<Component>(true))
            {
                bool allowComponent = false;
                // The match is an exact type comparison, so subclasses of whitelisted types are
                // destroyed as well.
                foreach (var type in GetTypeWhiteList())
                {
                    allowComponent |= c.GetType() == type;
                }
                if (!allowComponent)
                {
                    Destroy(c);
                }
            }
        }
    }

    System.Type[] GetTypeWhiteList()
    {
        return new System.Type[] {
            typeof(TransformSync),
            typeof(CaveCameraTransformSync),
            typeof(Transform),
            typeof(Camera),
            typeof(AudioListener),
            typeof(UnityEngine.PostProcessing.PostProcessingBehaviour),
            typeof(MeshFilter),
            typeof(MeshRenderer),
            typeof(SkinnedMeshRenderer),
        };
    }

    void AddTransformSync(Transform tfm)
    {
        var go = tfm.gameObject;
        if (go.GetComponent<TransformSync>() == null)
        {
            go.AddComponent<TransformSync>();
        }
    }

    /// <summary>
    /// CabAutoBalance runs before the hitCage and hitPlayer checks, so the bracket stays level even
    /// while the lift is stopped.
    /// </summary>
    void LateUpdate()
    {
        if (!enable && !skipIntro)
            return;

        CabAutoBalance();

        if (hitCage)
            return;

        if (hitPlayer)
            return;

        DebugControl();

        CameraControl();
        LiftControl();
        BaseRotator();
        CabRotator();
        CabTilt();
        ArmExtendor();
        ArmRotator();
        HonkHorn();
    }

    /// <summary>
    /// A Fire7 press cycles 0→1→2→0 and returns at once, so number keys pressed in the same frame
    /// are ignored.
    /// </summary>
    void CameraControl()
    {
        if (Input.GetButtonDown("Fire7"))
        {
            cameraId++;
            if (cameraId > 2)
            {
                cameraId = 0;
            }

            switch (cameraId)
            {
                case 0:
                    fpsCamera.enabled = true;
                    tpsCamera.enabled = false;
                    folCamera.enabled = false;
                    return;
                case 1:
                    fpsCamera.enabled = false;
                    tpsCamera.enabled = false;
                    folCamera.enabled = true;
                    return;
                case 2:
                    fpsCamera.enabled = false;
                    tpsCamera.enabled = true;
                    folCamera.enabled = false;
                    return;
                default:
                    return;
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            cameraId = 0;
            fpsCamera.enabled = true;
            tpsCamera.enabled = false;
            folCamera.enabled = false;
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            cameraId = 1;
            fpsCamera.enabled = false;
            tpsCamera.enabled = false;
            folCamera.enabled = true;
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            cameraId = 2;
            fpsCamera.enabled = false;
            tpsCamera.enabled = true;
            folCamera.enabled = false;
        }
    }

    /// <summary>
    /// Fire1 takes priority over Fire2. Each branch turns arm1 and, until a clamp is reached,
    /// counter-rotates the linked arms and brackets at their own rates. At a clamp the else branch
    /// is skipped, so the linked parts stop with arm1.
    /// </summary>
    void LiftControl()
    {
        // JOYSTICK VERSION : left trigger
        if (Input.GetButton("Fire1"))
        {
            if (isLiftEnd)
                return;

            arm1Rotator.Rotate(new Vector3(Val(arm1RotatorSpeed * Time.deltaTime), 0, 0), Space.Self);

            // 55 is the lowered end. Only here does the top speed rise to speedMax. Any movement,
            // or the raised end, leaves speedMin.
            if (arm1Rotator.eulerAngles.x >= 55)
            {
                arm1Rotator.eulerAngles = new Vector3(55, arm1Rotator.eulerAngles.y, arm1Rotator.eulerAngles.z);
                carController.m_Topspeed = speedMax;
                StopAudio(audioLiftD);
                liftIsLowered = true;
            }

            else
            {
                // SLAVE: THESE ARM ROTATIONS HAPPEN AS A RESULT OF MASTER'S ROTATION OF ITS ADJACENT ARM
                // AND ARE HENCE SYNCED VIA TRANSFORM SYNC COMPONENT
                arm2Rotator.Rotate(new Vector3(Val(arm2RotatorSpeed * -Time.deltaTime), 0, 0), Space.Self);
                arm3Rotator.Rotate(new Vector3(Val(arm3RotatorSpeed * Time.deltaTime), 0, 0), Space.Self);
                arm1CornerBracket.Rotate(new Vector3(Val(arm1CornerSpeed * -Time.deltaTime), 0, 0), Space.Self);
                arm2CornerBracket.Rotate(new Vector3(Val(arm2CornerSpeed * Time.deltaTime), 0, 0), Space.Self);
                arm3CornerBracket.Rotate(new Vector3(Val(arm3CornerSpeed * Time.deltaTime), 0, 0), Space.Self);

                // ARM 4 ROTATES AS A RESULT OF ARM 1 ROTATION
                if (armRotatorType == ArmRotatorType.automatic)
                    ArmRotatorDown();

                carController.m_Topspeed = speedMin;
                PlayAudio(audioLiftD, 0.2f);
                liftIsLowered = false;
            }
        }

        // Right trigger
        else if (Input.GetButton("Fire2"))
        {
            arm1Rotator.Rotate(new Vector3(Val(arm1RotatorSpeed * -Time.deltaTime), 0, 0), Space.Self);

            // The second test handles wrap-around. Stepping from 0.6 by −1 reads as 359.6 rather
            // than −0.4, which passes 350 and snaps to 0.5.
            if ((arm1Rotator.eulerAngles.x <= 0.5f) || (arm1Rotator.eulerAngles.x >= 350))
            {
                arm1Rotator.eulerAngles = new Vector3(0.5f, arm1Rotator.eulerAngles.y, arm1Rotator.eulerAngles.z);
                carController.m_Topspeed = speedMin;
                StopAudio(audioLiftU);
                liftIsLowered = false;
            }

            else
            {
                // SLAVE: THESE ARM ROTATIONS HAPPEN AS A RESULT OF MASTER'S ROTATION OF ITS ADJACENT ARM
                // AND ARE HENCE SYNCED VIA TRANSFORM SYNC COMPONENT   
                arm2Rotator.Rotate(new Vector3(Val(arm2RotatorSpeed * Time.deltaTime), 0, 0), Space.Self);
                arm3Rotator.Rotate(new Vector3(Val(arm3RotatorSpeed * -Time.deltaTime), 0, 0), Space.Self);
                arm1CornerBracket.Rotate(new Vector3(Val(arm1CornerSpeed * Time.deltaTime), 0, 0), Space.Self);
                arm2CornerBracket.Rotate(new Vector3(Val(arm2CornerSpeed * -Time.deltaTime), 0, 0), Space.Self);
                arm3CornerBracket.Rotate(new Vector3(Val(arm3CornerSpeed * -Time.deltaTime), 0, 0), Space.Self);

                // ARM 4 ROTATES AS A RESULT OF ARM 1 ROTATION
                if (armRotatorType == ArmRotatorType.automatic)
                    ArmRotatorUp();

                carController.m_Topspeed = speedMin;
                PlayAudio(audioLiftU, 0.2f);
                liftIsLowered = false;
            }
        }

        else
        {
            StopAudio(audioLiftU);
            StopAudio(audioLiftD);
        }
    }

    /// <summary>
    /// Volume is set on every call, but the source starts only if it is idle, so holding the input
    /// keeps one loop playing instead of restarting it.
    /// </summary>
    void PlayAudio(AudioSource source, float volume)
    {
        source.volume = volume;
        if (!source.isPlaying)
            source.Play();
    }

    void StopAudio(AudioSource source)
    {
        source.volume = 0;
        source.Stop();
    }

    /// <summary>
    /// Fire3 and Fire4 turn the body in opposite directions about local z. The final branch is
    /// reached only when neither axis is positive, and it stops the gear sound when either axis
    /// reads exactly zero.
    /// </summary>
    void BaseRotator()
    {
        if (Input.GetAxis("Fire3") > 0)
        {
            bodyRotator.Rotate(new Vector3(0, 0, Val(bodyRotatorSpeed * -Time.deltaTime)), Space.Self);
            PlayAudio(audioGear, 0.015f);
        }

        else if (Input.GetAxis("Fire4") > 0)
        {
            bodyRotator.Rotate(new Vector3(0, 0, Val(bodyRotatorSpeed * Time.deltaTime)), Space.Self);
            PlayAudio(audioGear, 0.15f);
        }

        else if (Input.GetAxis("Fire4") == 0 || Input.GetAxis("Fire3") == 0)
        {
            StopAudio(audioGear);
        }
    }

    /// <summary>
    /// The sign of the Fire5 axis picks the direction, and stopCabLeft or stopCabRight blocks its
    /// side. With Fire5 idle the shared audioCabRot is left alone while G or B is held, so the tilt
    /// sound is not cut.
    /// </summary>
    void CabRotator()
    {
        if (Input.GetAxis("Fire5") > 0)
        {
            if (!stopCabRight)
            {
                cabRotator.Rotate(new Vector3(0, 0, Val(cabRotatorSpeed * -Time.deltaTime)), Space.Self);
                PlayAudio(audioCabRot, 0.05f);
            }
            else
                StopAudio(audioCabRot);
        }

        else if (Input.GetAxis("Fire5") < 0)
        {
            if (!stopCabLeft)
            {
                cabRotator.Rotate(new Vector3(0, 0, Val(cabRotatorSpeed * Time.deltaTime)), Space.Self);
                PlayAudio(audioCabRot, 0.05f);
            }
            else
                StopAudio(audioCabRot);
        }

        else if (!Input.GetKey(KeyCode.G) && !Input.GetKey(KeyCode.B))
            StopAudio(audioCabRot);

        // Only the height follows the cab. For example, a cab at y 4.2 with offset 1.5 puts
        // cameraTrack at 5.7, and x and z stay where they were.
        cameraTrack.position = new Vector3(cameraTrack.position.x, cabRotator.position.y + cameraTrackOffset, cameraTrack.position.z);
    }

    /// <summary>
    /// G tilts toward arm5RotateMin and B toward arm5RotateMax, checked against world euler x. In
    /// manual mode the same key also reaches ArmRotator, which turns arm5 the opposite way at the
    /// same rate, so while within bounds arm5 nets out and arm4 moves.
    /// </summary>
    void CabTilt()
    {
        if (Input.GetKey(KeyCode.G))
        {
            if (arm5Rotator.rotation.eulerAngles.x > arm5RotateMin)
            {
                arm5Rotator.Rotate(new Vector3(Val(arm5RotatorSpeed * -Time.deltaTime), 0, 0), Space.Self);
                PlayAudio(audioCabRot, 0.05f);
            }
            else
                StopAudio(audioCabRot);
        
        }

        else if (Input.GetKey(KeyCode.B))
        {
            if (arm5Rotator.rotation.eulerAngles.x < arm5RotateMax)
            {
                arm5Rotator.Rotate(new Vector3(Val(arm5RotatorSpeed * Time.deltaTime), 0, 0), Space.Self);
                PlayAudio(audioCabRot, 0.05f);
            }

            else
                StopAudio(audioCabRot);
        }
        
        else if (Input.GetAxis("Fire5") == 0)
            StopAudio(audioCabRot);
    }

    /// <summary>
    /// Snaps the bracket to its root, then aims its forward at the horizontal direction away from
    /// the lift's origin, measured at the bracket's own height. The bracket follows the lift's
    /// heading but never pitches with the arms.
    /// </summary>
    void CabAutoBalance()
    {
        if (isCabLockedOn)
        {
            arm4CornerBracket.position = arm4CornerBracketRoot.position;

            Vector3 localPosition = transform.position;
            localPosition.y = arm4CornerBracket.position.y;
            var direction = (arm4CornerBracket.position - localPosition).normalized;
            arm4CornerBracket.LookAt(arm4CornerBracket.position + direction);
        }
    }

    /// <summary>
    /// Translate moves along the arm's own up axis, but the clamps read localPosition.y in the
    /// parent's space, keeping it between −1.2 and −0.5. armExtendedSpeed is not scaled by Val.
    /// </summary>
    void ArmExtendor()
    {
        if (Input.GetAxis("Fire6") > 0)
        {
            armExtended.Translate(0, armExtendedSpeed * Time.deltaTime, 0);

            // For example, at −0.498 after a step, y snaps back to −0.5 and the extend sound
            // stops.
            if (armExtended.localPosition.y > -0.5f)
            {
                armExtended.localPosition = new Vector3(armExtended.localPosition.x, -0.5f, armExtended.localPosition.z);
                StopAudio(audioArmEx);
            }

            else
                PlayAudio(audioArmEx, 0.1f);
        }

        else if (Input.GetAxis("Fire6") < 0)
        {
            armExtended.Translate(0, armExtendedSpeed * -Time.deltaTime, 0);

            if (armExtended.localPosition.y < -1.2f)
            {
                armExtended.localPosition = new Vector3(armExtended.localPosition.x, -1.2f, armExtended.localPosition.z);
                StopAudio(audioArmEx);
            }

            else
                PlayAudio(audioArmEx, 0.1f);
        }

        else
            StopAudio(audioArmEx);
    }

    /// <summary>
    /// Runs only in manual mode. In automatic mode LiftControl calls the same helpers while arm1
    /// moves.
    /// </summary>
    void ArmRotator()
    {
        if (armRotatorType == ArmRotatorType.manual)
        {
            if (Input.GetKey(KeyCode.G))
            {
                ArmRotatorDown();
            }

            else if (Input.GetKey(KeyCode.B))
            {
                ArmRotatorUp();
            }
        }
    }

    /// <summary>
    /// arm4's rate is scaled three times. 38 × 0.25 × 0.5 × 0.25 gives about 1.19 degrees per
    /// second, while arm5 turns at 38 × 0.25 = 9.5. Neither part is clamped here.
    /// </summary>
    private void ArmRotatorUp()
    {
        arm4Rotator.Rotate(new Vector3(
            Val(arm4RotatorSpeed * (speedAdjustRotator4 * speedArmRotatorMultiplier) * -Time.deltaTime), 0, 0
        ), Space.Self);

        arm5Rotator.Rotate(new Vector3(Val(arm5RotatorSpeed * -Time.deltaTime), 0, 0), Space.Self);
    }

    private void ArmRotatorDown()
    {
        arm4Rotator.Rotate(new Vector3(
            Val(arm4RotatorSpeed * (speedAdjustRotator4 * speedArmRotatorMultiplier) * Time.deltaTime), 0, 0
        ), Space.Self);

        arm5Rotator.Rotate(new Vector3(Val(arm5RotatorSpeed * Time.deltaTime), 0, 0), Space.Self);
    }

    float Val(float value)
    {
        return value * speedMultiplier;
    }

    /// <summary>
    /// arm1 is posed at once. The remaining joints follow after 0.1 seconds. Nothing is done when
    /// startDown is false.
    /// </summary>
    IEnumerator ResetLift()
    {
        if (startDown)
        {
            arm1Rotator.localRotation = Quaternion.Euler(145, 0, 0);
            yield return new WaitForSeconds(0.1f);
            arm1CornerBracket.localRotation = Quaternion.Euler(35.66f, 0, 0);
            arm2Rotator.localRotation = Quaternion.Euler(-58, 0, 0);
            arm2CornerBracket.localRotation = Quaternion.Euler(15.5f, 0, 0);
            arm3Rotator.localRotation = Quaternion.Euler(59, 0, 0);
        }
    }

    /// <summary>
    /// Needs a Rigidbody on this object. Muting leaves the sources playing silently, unlike
    /// StopAudio, and ResetAudio is the call that unmutes them.
    /// </summary>
    public void Stop()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        carController.Move(0, 0, 0, 0);

        audioGear.mute = true;
        audioLiftU.mute = true;
        audioLiftD.mute = true;
        audioHorn.mute = true;
        audioArmEx.mute = true;
        audioCabRot.mute = true;
    }

    public void ResetAudio()
    {
        audioGear.mute = false;
        audioLiftU.mute = false;
        audioLiftD.mute = false;
        audioHorn.mute = false;
        audioArmEx.mute = false;
        audioCabRot.mute = false;
    }

    /// <summary>
    /// GetButtonDown fires once per press. PlayOneShot lets repeated honks overlap.
    /// </summary>
    void HonkHorn()
    {
        if (Input.GetButtonDown("Fire8"))
            audioHorn.PlayOneShot(audioHorn.clip);
    }

    /// <summary>
    /// Moves parts directly, with no angle or extension clamps and no audio. G here also turns arm2
    /// while CabTilt reads the same key.
    /// </summary>
    void DebugControl()
    {
        if (!useDebugControls)
            return;

        if (Input.GetKey(KeyCode.Z))
            cabRotator.Rotate(new Vector3(0, 0, Val(cabRotatorSpeed * Time.deltaTime)), Space.Self);
        if (Input.GetKey(KeyCode.C))
            cabRotator.Rotate(new Vector3(0, 0, Val(cabRotatorSpeed * -Time.deltaTime)), Space.Self);

        if (Input.GetKey(KeyCode.Q))
            bodyRotator.Rotate(new Vector3(0, 0, Val(bodyRotatorSpeed * Time.deltaTime)), Space.Self);
        if (Input.GetKey(KeyCode.E))
            bodyRotator.Rotate(new Vector3(0, 0, Val(bodyRotatorSpeed * -Time.deltaTime)), Space.Self);

        if (Input.GetKey(KeyCode.R))
            arm1Rotator.Rotate(new Vector3(Val(arm1RotatorSpeed * Time.deltaTime), 0, 0), Space.Self);
        if (Input.GetKey(KeyCode.F))
            arm1Rotator.Rotate(new Vector3(Val(arm1RotatorSpeed * -Time.deltaTime), 0, 0), Space.Self);

        if (Input.GetKey(KeyCode.T))
            arm2Rotator.Rotate(new Vector3(Val(arm2RotatorSpeed * Time.deltaTime), 0, 0), Space.Self);
        if (Input.GetKey(KeyCode.G))
            arm2Rotator.Rotate(new Vector3(Val(arm2RotatorSpeed * -Time.deltaTime), 0, 0), Space.Self);

        if (Input.GetKey(KeyCode.Y))
            arm3Rotator.Rotate(new Vector3(Val(arm3RotatorSpeed * Time.deltaTime), 0, 0), Space.Self);
        if (Input.GetKey(KeyCode.H))
            arm3Rotator.Rotate(new Vector3(Val(arm3RotatorSpeed * -Time.deltaTime), 0, 0), Space.Self);

        if (Input.GetKey(KeyCode.O))
            armExtended.Translate(0, armExtendedSpeed * -Time.deltaTime, 0);
        if (Input.GetKey(KeyCode.I))
            armExtended.Translate(0, armExtendedSpeed * Time.deltaTime, 0);
    }
}
