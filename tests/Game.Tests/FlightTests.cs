/*
 * Tests the player's plane in the Level4 battle scene: tilt and stick steering, boost and brake
 * with energy, turn limits, self-levelling, the autopilot at the edges of the area, aerobatics,
 * tuning from the config files, and scene animation. Load sets a level device before the scene
 * starts, so the first frames fly straight, and keeps the FlyController for the test. Input goes
 * in through Input.acceleration, Input.touches and Messenger broadcasts. Results are read from the
 * plane's transforms and sub-systems after a set number of frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The player's plane in the battle scene, flown by ExecuteOrder each frame.</summary>
public class FlightTests : GameTest
{
    /// <summary>
    /// Acceleration of a device held flat. TiltRight adds 0.2 on x, which tilts it to the right.
    /// </summary>
    static readonly Vector3 Level = new Vector3(0f, 0f, -1f);
    static readonly Vector3 TiltRight = new Vector3(0.2f, 0f, -0.98f);

    FlyController plane;

    FlyController Load()
    {
        // Set before the scene loads so the plane's first frames see no tilt.
        Input.acceleration = Level;
        Engine.LoadScene("Level4");
        plane = Object.FindObjectOfType<FlyController>();
        return plane;
    }

    /// <summary>
    /// The plane's energy lives on the PlaneProperty reached through ExecuteOrder.
    /// </summary>
    PlaneProperty Energy { get { return plane.GetComponent<ExecuteOrder>().playerPlaneAction.planeProperty; } }

    /// <summary>
    /// Maps an Euler angle into the range -180 to 180, so 340 becomes -20 and a right bank can be
    /// told apart from a left one.
    /// </summary>
    static float Signed(float angle) { return Mathf.DeltaAngle(0f, angle); }

    [Fact]
    public void TiltTurnsThePlaneBanksTheModelSwingsTheCameraAndFliesForward()
    {
        Load();
        Vector3 start = plane.planeTrans.position;
        Frames(30);
        // Expects 180 units in 30 frames, which is a cruising speed of 180 for one second. This
        // fits the 179 to 182 cruising range and the 5-a-second energy figures below.
        Assert.Equal(180f * 1f, Vector3.Distance(start, plane.planeTrans.position), 0);

        Input.acceleration = TiltRight;
        Frames(60);

        // Tilting right turns the heading right, banks the model negative on z and moves the
        // camera right. The planeTrans itself keeps zero roll, because the bank is on the model
        // only.
        Assert.True(Signed(plane.planeTrans.eulerAngles.y) > 20f);
        Assert.True(Signed(plane.modelTrans.localEulerAngles.z) < -20f);
        Assert.True(plane.cameraTrans.localPosition.x > 0.5f);
        Assert.Equal(0f, Signed(plane.planeTrans.eulerAngles.z), 1);
    }

    [Fact]
    public void StickTurnsThePlaneInStickMode()
    {
        // Set before loading so the plane starts with the stick as its input.
        MonoSingleton<LocalUserProfileManager>.inst.IsControlPad = true;
        Load();
        // A touch begins at (200, 300) and then moves 100 pixels right, which acts as pushing the
        // stick right.
        Input.touches = new[] { new Touch { fingerId = 1, phase = TouchPhase.Began, position = new Vector2(200f, 300f) } };
        Frames(1);
        Input.touches = new[] { new Touch { fingerId = 1, phase = TouchPhase.Moved, position = new Vector2(300f, 300f) } };
        Frames(60);

        Assert.True(Signed(plane.planeTrans.eulerAngles.y) > 20f);

        Input.touches = new[] { new Touch { fingerId = 1, phase = TouchPhase.Ended, position = new Vector2(300f, 300f) } };
        Frames(1);
        // Lifting the finger returns the stick input to zero.
        Assert.Equal(Vector2.zero, plane.inputSystem.GetInput());
    }

    [Fact]
    public void BoostDrainsEnergyPullsTheCameraBackAndShowsSpeedLinesBrakeSlowsDown()
    {
        Load();
        SpeedLineManager lines = Object.FindObjectOfType<SpeedLineManager>();
        // Boost from the fight controls, held for 60 frames.
        FightOperateController.Inst.SpeedingUp();
        Frames(60);

        Assert.Equal(PowerState.SpeedUp, plane.powerState);
        // Speed rises above 230 against the tuned maximum of 240. Energy drops 10 from full, and
        // the camera trails back beyond -7.
        Assert.True(plane.powerSystem.currentSpeed > 230f);
        Assert.Equal(90f, Energy.nowEnergy, 1);
        Assert.True(plane.cameraTrans.localPosition.z < -7f);
        Assert.True(lines.isActive);

        FightOperateController.Inst.CanncelSpeedingUp();
        Frames(60);
        // Cancelling boost enters AdjustFromSpeedUp, which brings the speed back near the cruising
        // 180.
        Assert.Equal(PowerState.AdjustFromSpeedUp, plane.powerState);
        Assert.False(lines.isActive);
        Assert.InRange(plane.powerSystem.currentSpeed, 179f, 182f);
        // Off boost the plane regenerates its energy (5 a second) back to full.
        Assert.Equal(100f, Energy.nowEnergy, 1);

        FightOperateController.Inst.SpeedingDown();
        Frames(60);
        // Braking settles the speed at 140, moves the camera forward past 1.5 and raises the y
        // turn rate above 50, against a tuned 43.
        Assert.Equal(140f, plane.powerSystem.currentSpeed, 0);
        Assert.True(plane.cameraTrans.localPosition.z > 1.5f);
        Assert.True(plane.powerSystem.planeRotateSpeed.y > 50f);
    }

    [Fact]
    public void EnergyStopsAtZeroAndOutOfEnergyIsSentOnce()
    {
        Load();
        int outOfEnergy = 0;
        Messenger.AddListener("OutOfEnergy", () => outOfEnergy++);
        // Starts with 1 energy so boost empties it within the 90-frame limit.
        Energy.nowEnergy = 1f;
        FightOperateController.Inst.SpeedingUp();
        Assert.True(Engine.RunUntil(() => outOfEnergy > 0, 90));
        // Empty, then regenerating from the same frame on, off boost.
        Assert.InRange(Energy.nowEnergy, 0f, 0.2f);
        Frames(60);

        // Still only one notice after 60 more frames, and the plane has dropped out of boost.
        Assert.Equal(1, outOfEnergy);
        Assert.Equal(PowerState.Normal, plane.powerState);
        Assert.False(Object.FindObjectOfType<SpeedLineManager>().isActive);
    }

    [Fact]
    public void ATurnStopsAtItsLimits()
    {
        Load();
        // Tilts hard on both axes for 150 frames and records the largest bank, pitch and camera
        // swing seen.
        Input.acceleration = new Vector3(0.9f, 0.4f, -0.2f);
        float maxBank = 0f, maxCameraX = 0f, maxPitch = 0f;
        for (int i = 0; i < 150; i++)
        {
            Frames(1);
            maxBank = Mathf.Max(maxBank, Mathf.Abs(Signed(plane.modelTrans.localEulerAngles.z)));
            maxPitch = Mathf.Max(maxPitch, Mathf.Abs(Signed(plane.modelTrans.localEulerAngles.x)));
            maxCameraX = Mathf.Max(maxCameraX, Mathf.Abs(plane.cameraTrans.localPosition.x));
        }

        // The input is clamped to 1 on each axis.
        Assert.Equal(Vector2.one, new Vector2(Mathf.Abs(plane.inputSystem.GetInput().x), Mathf.Abs(plane.inputSystem.GetInput().y)));
        // Each maximum must show a real swing but never pass its flyParams limit; the 0.01 covers
        // float error.
        Assert.InRange(maxBank, 60f, plane.flyParams.modelMaxAngleZ + 0.01f);
        Assert.InRange(maxPitch, 5f, plane.flyParams.modelDownMaxAngleX + 0.01f);
        Assert.InRange(maxCameraX, 2f, plane.flyParams.cameraMaxPositionX + 0.01f);
    }

    [Fact]
    public void ARolledPlaneLevelsItselfWhenTheStickIsReleased()
    {
        Load();
        Frames(5);
        // Rolls the plane 30 degrees at a heading of 40 while no input is given.
        plane.planeTrans.rotation = Quaternion.Euler(0f, 40f, 30f);
        Frames(150);

        // After 150 frames the roll is gone and the heading is kept.
        Assert.Equal(0f, Signed(plane.planeTrans.eulerAngles.z), 0);
        Assert.Equal(40f, plane.planeTrans.eulerAngles.y, 0);
    }

    /// <summary>
    /// The plane is inside at 8900 across or 4400 high, and outside at 9100 across, 9100 along -z,
    /// or 4500 high.
    /// </summary>
    [Theory]
    [InlineData(8900f, 1500f, 0f, false)]
    [InlineData(9100f, 1500f, 0f, true)]
    [InlineData(0f, 1500f, -9100f, true)]
    [InlineData(0f, 4400f, 0f, false)]
    [InlineData(0f, 4500f, 0f, true)]
    public void TheAutopilotTakesOverOnlyOutsideTheBounds(float x, float y, float z, bool outside)
    {
        Load();
        List<bool> shown = new List<bool>();
        Messenger<bool>.AddListener("ShowAutopilot", shown.Add);
        plane.planeTrans.position = new Vector3(x, y, z);
        // Points the plane away from the centre: along -z when placed at negative z, along +z
        // otherwise.
        plane.planeTrans.rotation = Quaternion.LookRotation(new Vector3(0f, 0f, z < 0f ? -1f : 1f));
        // Power is off for the check frame and turned back on for the flight home.
        plane.powerOn = false;
        Frames(1);

        Assert.Equal(outside, plane.pilotSystem.isAutoPiloting);
        // ShowAutopilot is broadcast with true only when the autopilot takes over.
        Assert.Equal(outside ? new[] { true } : new bool[0], shown);
        if (!outside)
        {
            return;
        }
        // A height of 4500 or more gives Too High; every other outside case gives Too Far.
        string reason = y >= 4500f ? "Too High" : "Too Far";
        Assert.Equal(MonoBehaviourSingleton<LanguageManager>.inst.GetValue(reason), MonoSingleton<TextManager>.inst.AutoPilotInfo);

        // It flies back towards (0, 1500, 0) and hands control back once inside.
        float distance = Vector3.Distance(plane.planeTrans.position, new Vector3(0f, 1500f, 0f));
        plane.powerOn = true;
        // The autopilot must end within 1800 frames, nearer the centre, with ShowAutopilot false
        // and the info text cleared.
        Assert.True(Engine.RunUntil(() => !plane.pilotSystem.isAutoPiloting, 1800));
        Assert.True(Vector3.Distance(plane.planeTrans.position, new Vector3(0f, 1500f, 0f)) < distance);
        Assert.Equal(new[] { true, false }, shown);
        Assert.Null(MonoSingleton<TextManager>.inst.AutoPilotInfo);
    }

    [Theory]
    [InlineData(AerobaticType.RollLeft)]
    [InlineData(AerobaticType.RollRight)]
    [InlineData(AerobaticType.FlipFlop)]
    [InlineData(AerobaticType.Climbout)]
    public void EachAerobaticEndsAndHandsControlBack(AerobaticType type)
    {
        Load();
        Frames(5);
        int requests = 0;
        List<AerobaticType> ended = new List<AerobaticType>();
        // Counts every start request broadcast, including the one that is ignored.
        Messenger<AerobaticType>.AddListener("StartAerobatic", t => requests++);
        Messenger<AerobaticType, float>.AddListener("EndingAerobatic", (t, left) => ended.Add(t));
        Vector3 heading = plane.planeTrans.forward;

        Messenger<AerobaticType>.Broadcast("StartAerobatic", type);
        Frames(1);
        Assert.True(plane.isAerobatic);
        // A second request during the aerobatic is ignored, so the type stays the first one.
        Messenger<AerobaticType>.Broadcast("StartAerobatic", AerobaticType.FlipFlop);
        Assert.Equal(type, plane.aerobaticType);

        // Waits until both the aerobatic and its last step are over.
        Assert.True(Engine.RunUntil(() => !plane.isAerobatic && !plane.aerobaticLastStep, 600));
        // Two requests but only one ending: only the first aerobatic ran.
        Assert.Equal(2, requests);
        Assert.Equal(new[] { type }, ended);
        // Ending resets the camera and model aero offsets, re-parents the camera to the plane and
        // removes the FakeCameraOffset object.
        Assert.Equal(Vector3.zero, plane.cameraAeroTrans.localPosition);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, plane.modelAeroTrans.localRotation), 0);
        Assert.Equal(plane.transform, plane.cameraParentTrans.parent);
        Assert.Null(GameObject.Find("FakeCameraOffset"));
        float turned = Vector3.Angle(heading, plane.planeTrans.forward);
        // FlipFlop reverses the heading by more than 170 degrees. The rolls and Climbout leave it
        // within 10.
        Assert.True(type == AerobaticType.FlipFlop ? turned > 170f : turned < 10f);

        Input.acceleration = TiltRight;
        float yaw = plane.planeTrans.eulerAngles.y;
        Frames(30);
        // Control is back: tilting right turns the heading more than 5 degrees in 30 frames.
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(yaw, plane.planeTrans.eulerAngles.y)) > 5f);
    }

    [Fact]
    public void FlightTuningIsLoadedFromTheConfigFilesWhenThePlaneStarts()
    {
        Load();

        // These values come from the config files read when the plane starts.
        Assert.Equal(240f, plane.flyParams.planeMaxSpeed);
        Assert.Equal(new Vector2(43f, 43f), plane.flyParams.planeRotateSpeed);
        Assert.Equal(1.5f, plane.flyParams.animationClip.keys[1].inTangent);
        Assert.Equal(4.2f, plane.horizRollArgs.totalTime);
        Assert.Equal(3, plane.horizRollArgs.aeroCameraOffsetX_Curve.keys.Length);
        Assert.Equal(0.5f, plane.climboutArgs.rootAngleX_Curve.keys[1].time);
        Assert.Equal(2.2f, plane.flipFlopArgs.totalTime);
    }

    [Fact]
    public void AJsonRoundTripKeepsCurvesAndNumbers()
    {
        FlyParams source = new FlyParams();
        source.planeMaxSpeed = 251.25f;
        source.inputSmoothCacheCnt = 9;
        source.maxAcceleration = new Vector2(0.3f, -0.45f);
        source.modelRotationTime = new Vector3(0.1f, 2.5f, -3f);
        // The keyframes include infinite tangents, which plain JSON numbers cannot hold, alongside
        // negative vector parts.
        source.animationClip = new AnimationCurve(new Keyframe(0f, 0.5f, float.NegativeInfinity, float.PositiveInfinity),
            new Keyframe(0.25f, 1f, -2f, 3f), new Keyframe(1f, 0f, 0.125f, float.NegativeInfinity));

        FlyParams copy = new FlyParams();
        copy.FromJson(source.ToJson());

        // Serialising the copy gives the same JSON as the source, so nothing is lost or reordered.
        Assert.Equal(source.ToJson(), copy.ToJson());
        Assert.Equal(251.25f, copy.planeMaxSpeed);
        Assert.Equal(9, copy.inputSmoothCacheCnt);
        Assert.Equal(source.maxAcceleration, copy.maxAcceleration);
        Assert.Equal(source.modelRotationTime, copy.modelRotationTime);
        Keyframe[] keys = copy.animationClip.keys;
        Assert.Equal(3, keys.Length);
        Assert.Equal(float.NegativeInfinity, keys[0].inTangent);
        Assert.Equal(float.PositiveInfinity, keys[0].outTangent);
        Assert.Equal(new[] { 0.25f, 1f, -2f, 3f }, new[] { keys[1].time, keys[1].value, keys[1].inTangent, keys[1].outTangent });
        Assert.Equal(float.NegativeInfinity, keys[2].outTangent);
    }

    [Fact]
    public void TheCameraZoomAndTheSceneryMoveWithTime()
    {
        Load();
        Frames(30);

        ZoomCameraCombine zoom = Object.FindObjectOfType<ZoomCameraCombine>();
        Vector3 size = DataMgrSingleton<PlaneSizeMgr>.Inst.GetSize(plane.GetComponent<ExecuteOrder>().playerPlaneAction.PlaneName);
        // The near zoom limit moves back 0.1 for each unit of plane length beyond 16.2; for
        // example, a length of 26.2 gives -8.5.
        Assert.Equal(-7.5f - (size.z - 16.2f) * 0.1f, zoom.zoomForwardMin, 4);
        Assert.Equal(CameraManager.farClipPlane, zoom.GetComponent<Camera>().farClipPlane);
        Assert.Equal(new Vector3(0f, 6f, -28f), zoom.transform.localPosition);

        // After 30 frames the radar has turned 30 degrees. The windmill turns 30 degrees in 5 more
        // frames.
        Assert.Equal(30f, Signed(GameObject.Find("Radar").transform.eulerAngles.z), 2);
        float windmill = GameObject.Find("Windmill").transform.eulerAngles.z;
        Frames(5);
        Assert.Equal(30f, Mathf.DeltaAngle(windmill, GameObject.Find("Windmill").transform.eulerAngles.z), 2);
        // The water's normal scroll is time times 0.04, wrapped into 0 to 1, so 10 seconds gives
        // 0.4.
        Assert.Equal(Time.time * 0.04f % 1f, GameObject.Find("Water").GetComponent<MeshRenderer>().sharedMaterial.GetFloat("_NormalSpeed"), 4);
        // The background distance is 281.25 divided by tan 30 degrees, about 487.1.
        Assert.Equal(281.25f / Mathf.Tan(30f * Mathf.Deg2Rad), Object.FindObjectOfType<BackgroundPosition>().transform.localPosition.z, 2);
        // The sky dome follows the zoom camera's position.
        Assert.Equal(zoom.transform.position, GameObject.Find("SkyDome").transform.position);
        Assert.NotNull(GameObject.Find("TutorialMarks"));
    }
}
