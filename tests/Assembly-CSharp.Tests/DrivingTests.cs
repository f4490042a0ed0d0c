/*
 * Drives the task level's car with set touches, accelerometer values and rigidbody velocities,
 * then checks wheel colliders, lights, sounds, cameras, minimap and control placement. Most tests
 * begin with Drive, which opens the car task and runs 2.1 seconds before any input. Steer-style
 * tests store SteerID first so the level builds with that control. Each Touches call also advances
 * one frame, so an extra Host.Frame gives a second frame. The last two tests build their own
 * camera and objects instead of a level.
 */
using UnityEngine;
using Xunit;

/// <summary>Pedals and engine, the four steer styles, cameras, interior, minimap and control placement.</summary>
public class DrivingTests : LevelTest
{
    [Fact]
    public void PedalTouchSetsBrakeLightSmokeReverseAndTorqueAndReleaseClearsThem()
    {
        Drive();
        // At 60 rpm the test expects -25 gas torque, the same value 30 rpm gives in the gear test.
        foreach (WheelCollider w in l.Wheels)
            w.rpm = 60;
        // Lights index 1 is checked as the brake light and index 2 as the reverse light.
        GameObject brakeLight = l.Car.Lights[1], reverseLight = l.Car.Lights[2];
        Touches(On(l.GasPedal, TouchPhase.Began));
        // Gas drives with negative torque, and reverse with positive.
        Host.Frame();
        Assert.Equal(-25, l.Wheels[3].motorTorque);
        Assert.True(l.Car.smoke.isPlaying && l.MainCam.pedaltouched);
        Touches(On(l.GasPedal, TouchPhase.Ended));
        Host.Frame();
        Assert.Equal(0, l.Wheels[3].motorTorque);
        Assert.False(l.MainCam.pedaltouched);

        // Brake torque and light are checked after only the one frame that Touches runs.
        Touches(On(l.BrakePedal, TouchPhase.Began));
        Assert.Equal(3000, l.Wheels[2].brakeTorque);
        Assert.True(brakeLight.activeSelf);
        Touches(On(l.BrakePedal, TouchPhase.Ended));
        Assert.Equal(0, l.Wheels[2].brakeTorque);

        Touches(On(l.ReversePedal, TouchPhase.Began));
        Host.Frame();
        Assert.Equal(25, l.Wheels[0].motorTorque);
        Assert.True(l.Car.ReverseSound.isPlaying && reverseLight.activeSelf);
        Touches(On(l.ReversePedal, TouchPhase.Ended));
        Assert.False(reverseLight.activeSelf);
    }

    /// <summary>
    /// Lifting the gas finger leaves reverse at 25, because only the finger on the last chosen
    /// pedal releases it.
    /// </summary>
    [Fact]
    public void OnlyTheFingerOnTheLastSelectedPedalReleasesIt()
    {
        Drive();
        Touches(On(l.GasPedal, TouchPhase.Began, 0));
        Touches(On(l.GasPedal, TouchPhase.Stationary, 0), On(l.ReversePedal, TouchPhase.Began, 1));
        Touches(On(l.GasPedal, TouchPhase.Ended, 0), On(l.ReversePedal, TouchPhase.Stationary, 1));
        Host.Frame();
        Assert.Equal(25, l.Wheels[0].motorTorque);
        Touches(On(l.ReversePedal, TouchPhase.Ended, 1));
        Host.Frame();
        Assert.Equal(0, l.Wheels[0].motorTorque);
        Assert.False(l.Car.Lights[2].activeSelf);
    }

    /// <summary>
    /// The same gas touch gives -50 at 200 rpm and -25 at 30 rpm, each within one frame.
    /// </summary>
    [Fact]
    public void GearsShiftUpAndDownOnEngineRpm()
    {
        Drive();
        Touches(On(l.GasPedal, TouchPhase.Began));
        foreach (WheelCollider w in l.Wheels)
            w.rpm = 200;
        Host.Frame();
        Assert.Equal(-50, l.Wheels[0].motorTorque);
        foreach (WheelCollider w in l.Wheels)
            w.rpm = 30;
        Host.Frame();
        Assert.Equal(-25, l.Wheels[0].motorTorque);
    }

    [Fact]
    public void EnginePitchWheelsAndCollisionFollowTheCarWhichStopsAndStarts()
    {
        Drive();
        l.Car.ThisRigidBody.velocity = new Vector3(0, 0, 9.5f);
        l.Wheels[1].transform.localPosition = new Vector3(1, -0.4f, 1.6f);
        Host.Frame();
        Near(2.2f, l.Car.VeichleSound.pitch);
        Assert.Equal(l.Wheels[1].transform.position, l.Car.VisualWheels[1].position);
        l.Vehicle.SendMessage("OnCollisionEnter", new Collision(l.Destination.GetComponent<Collider>()));
        Assert.True(l.Car.CollisionSound.isPlaying);

        // StopTheVeichle acts at once: stop flag, menuopen, 10000 brake and zero velocity.
        // StartTheVeichle releases the brake at once but clears StopOperating only within the
        // following second.
        l.Car.StopTheVeichle();
        Assert.True(l.Car.StopOperating && l.MainCam.menuopen);
        Assert.Equal(10000, l.Wheels[0].brakeTorque);
        Assert.Equal(Vector3.zero, l.Car.ThisRigidBody.velocity);
        l.Car.StartCoroutine(l.Car.StartTheVeichle());
        Assert.Equal(0, l.Wheels[0].brakeTorque);
        Host.Run(1);
        Assert.False(l.Car.StopOperating);
    }

    /// <summary>
    /// Going from offset (0, 60) to (60, 0) is a quarter turn: the steering wheel shows 90 on z and
    /// the wheels 90 * 0.083 ≈ 7.47.
    /// </summary>
    [Fact]
    public void SteeringWheelTurnsTheWheelsAndReturnsOnRelease()
    {
        Drive();
        GameObject wheel = l.SteerWheel.gameObject;
        Touches(On(wheel, TouchPhase.Began, 0, 0, 60));
        Touches(On(wheel, TouchPhase.Moved, 0, 60, 0));
        Host.Frame();
        Near(90 * 0.083f, l.Wheels[0].steerAngle);
        Near(90, l.SteerWheel.SteerWheel.eulerAngles.z);
        Touches(On(wheel, TouchPhase.Ended, 0, 60, 0));
        Host.Run(0.5f);
        Assert.Equal(0, l.Wheels[1].steerAngle);
    }

    /// <summary>
    /// (-10, 59) to (10, 59) crosses the top, about 9.6 degrees either side, and must count as a
    /// small turn of about 19 degrees, not nearly a full one.
    /// </summary>
    [Fact]
    public void SteeringWheelStepsAcrossTheSeamAsASmallTurnAndClampsAtOneTurn()
    {
        Drive();
        GameObject wheel = l.SteerWheel.gameObject;
        Touches(On(wheel, TouchPhase.Began, 0, -10, 59));
        Touches(On(wheel, TouchPhase.Moved, 0, 10, 59));
        Host.Frame();
        Near(19 * 0.083f, l.Wheels[0].steerAngle);
        // Six points, each 90 degrees further round a radius-60 circle, add 540 degrees, yet the
        // angle expected is 360 * 0.083 ≈ 29.9, one full turn.
        for (int step = 1; step <= 6; step++)
        {
            float a = (9.6f + 90 * step) * Mathf.PI / 180;
            Touches(On(wheel, TouchPhase.Moved, 0, 60 * (float)System.Math.Sin(a), 60 * (float)System.Math.Cos(a)));
        }
        Host.Frame();
        Near(360 * 0.083f, l.Wheels[0].steerAngle);
    }

    [Fact]
    public void SteerButtonsTurnTheWheelsWhileHeldAndRecentreOnRelease()
    {
        PlayerPrefs.SetInt("SteerID", 1);
        Drive();
        Hold(l.SteerButtons.rightbutton.gameObject, 10);
        Near(10.8f, l.Wheels[0].steerAngle);
        Assert.True(l.MainCam.steertouched);
        Touches(On(l.SteerButtons.rightbutton.gameObject, TouchPhase.Ended));
        Host.Frame();
        Assert.Equal(0, l.Wheels[0].steerAngle);
        Assert.Equal(new Vector3(1, 1, 1), l.SteerButtons.rightbutton.localScale);
    }

    /// <summary>
    /// Ending the right button clears steertouched at once although the left is held, and the left
    /// keeps its 0.8 pressed scale and steers to about -4.8.
    /// </summary>
    [Fact]
    public void ReleasingOneSteerButtonRecentresWhileTheOtherKeepsSteering()
    {
        PlayerPrefs.SetInt("SteerID", 1);
        Drive();
        GameObject left = l.SteerButtons.leftbutton.gameObject, right = l.SteerButtons.rightbutton.gameObject;
        Touches(On(left, TouchPhase.Began, 0), On(right, TouchPhase.Began, 1));
        Touches(On(left, TouchPhase.Stationary, 0), On(right, TouchPhase.Ended, 1));
        Assert.False(l.MainCam.steertouched);
        Assert.Equal(new Vector3(1, 1, 1), l.SteerButtons.rightbutton.localScale);
        Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), l.SteerButtons.leftbutton.localScale);
        Host.Frame(5);
        Near(-4.8f, l.Wheels[0].steerAngle);
    }

    /// <summary>
    /// Unlike Drive, the joystick is enabled and given a frame before the car task starts. Seven
    /// moves of 20 must give ±30 to three decimals, for both signs.
    /// </summary>
    [Fact]
    public void JoystickThumbToTheRightSteersRightAndToTheLeftSteersLeft()
    {
        PlayerPrefs.SetInt("SteerID", 2);
        l = Level.Task();
        Host.Frame();
        l.Joystick.gameObject.SetActive(true);
        Host.Frame();
        l.CarTask.gameObject.SetActive(true);
        Host.Run(2.1f);
        GameObject thumb = l.Joystick.thumb.gameObject;
        foreach (float step in new[] { 20f, -20f })
        {
            Touches(On(thumb, TouchPhase.Began));
            for (int i = 0; i < 7; i++)
                Touches(On(thumb, TouchPhase.Moved, 0, step));
            Host.Frame();
            Assert.Equal(step > 0 ? 30 : -30, l.Wheels[0].steerAngle, 3);
            Touches(On(thumb, TouchPhase.Ended));
            Host.Frame();
            Assert.Equal(0, l.Wheels[1].steerAngle);
        }
    }

    /// <summary>
    /// Acceleration x 0.1 gives about 10 degrees, while 0.5 is expected to stop at exactly 30.
    /// </summary>
    [Fact]
    public void TiltTurnsTheWheelsWithinTheirMaximum()
    {
        PlayerPrefs.SetInt("SteerID", 3);
        Drive();
        Input.acceleration = new Vector3(0.1f, 0, 0);
        Host.Frame();
        Near(10, l.Wheels[0].steerAngle);
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Host.Frame();
        Assert.Equal(30, l.Wheels[1].steerAngle);
        Input.acceleration = Vector3.zero;
        Host.Frame();
        Assert.Equal(0, l.Wheels[1].steerAngle);
    }

    /// <summary>
    /// (0, 3, -5.196) is 6 from the origin at 30 degrees up (6 * sin 30 = 3, 6 * cos 30 ≈ 5.196). A
    /// one-finger drag swings it a quarter turn round, and two fingers spreading leave it 3 from
    /// the car.
    /// </summary>
    [Fact]
    public void MainCameraFollowsTurnsWithOneFingerZoomsWithTwoAndChangesTarget()
    {
        Drive();
        Host.Run(3);
        Transform cam = l.MainCam.maincamT;
        Assert.True((new Vector3(0, 3, -5.196f) - cam.position).magnitude < 0.01f);
        GameObject empty = Make("Nothing", l.ControlsCam.ScreenToWorldPoint(new Vector3(900, 400, 5)));
        Drag(empty, new Vector2(100, 0), 3);
        Host.Run(3);
        Assert.True((new Vector3(-5.196f, 3, 0) - cam.position).magnitude < 0.01f);
        for (int i = 0; i < 12; i++)
            Touches(On(empty, TouchPhase.Moved, 0, -10 * i), On(empty, TouchPhase.Moved, 1, 10 * i));
        Host.Run(3);
        Near(3, (l.Vehicle.transform.position - cam.position).magnitude);

        // The flags are set first, so the assert shows changetarget clears them.
        l.MainCam.steertouched = l.MainCam.minimapfing = true;
        l.MainCam.changetarget(l.Crane.CraneBase, l.Car.ThisRigidBody, 8, false);
        Assert.False(l.MainCam.steertouched || l.MainCam.minimapfing);
        Host.Run(3);
        Near(8, (l.Crane.CraneBase.position - cam.position).magnitude);
    }

    [Fact]
    public void MainCameraFlipsAheadWhenReversingAndBehindWhenDrivingOn()
    {
        Drive();
        l.Car.ThisRigidBody.velocity = new Vector3(0, 0, -5);
        Host.Run(3);
        Assert.True(l.MainCam.maincamT.position.z > 5);
        l.Car.ThisRigidBody.velocity = new Vector3(0, 0, 5);
        Host.Run(3);
        Assert.True(l.MainCam.maincamT.position.z < -5);
    }

    /// <summary>
    /// The in-car camera is built and wired here before the switch button moves the view inside. An
    /// 80-frame drag turns both interior child 0 and the in-car camera to 30 degrees.
    /// </summary>
    [Fact]
    public void InteriorWheelAndNeedlesFollowTheCarAndADragTurnsTheViewWithinItsLimit()
    {
        Drive();
        InCarCamera5 inCar = Make("InCarCamera").AddComponent<InCarCamera5>();
        inCar.CamTouchColl = l.CamTouchColl.GetComponent<Collider>();
        inCar.ControlsCam = l.ControlsCam;
        inCar.gameObject.SetActive(true);
        l.Tap(l.SwitchCamButton);
        l.SteerControls[0].SetActive(false);
        l.Wheels[0].steerAngle = 3;
        l.Car.ThisRigidBody.velocity = new Vector3(0, 0, 2);
        Host.Run(3);
        Transform interior = l.Interior.transform;
        Assert.True(Quaternion.Angle(Quaternion.Euler(45, 270, -30), interior.GetChild(1).localRotation) < 0.1f);
        Assert.True(Quaternion.Angle(Quaternion.Euler(35, 270, -30), interior.GetChild(2).localRotation) < 0.1f);
        Assert.True(Quaternion.Angle(Quaternion.Euler(35, 270, -100), interior.GetChild(3).localRotation) < 0.1f);
        Drag(l.CamTouchColl, new Vector2(100, 0), 80);
        Near(30, interior.GetChild(0).localEulerAngles.y, 0.1f);
        Near(30, inCar.transform.eulerAngles.y, 0.1f);
    }

    /// <summary>
    /// The car at (10, 0, 5) carries the minimap camera's x and z within one frame. After visible,
    /// the icon child leaves its parent and sits on the target.
    /// </summary>
    [Fact]
    public void MiniMapFollowsTheCarPointsAtTheTargetAndOpensFullScreen()
    {
        Drive();
        MiniMap5 map = l.MiniMap;
        Transform iconChild = l.CarTask.MiniMapInCarIconChild, target = l.CarTask.MiniMapTargetIcon;
        l.Vehicle.transform.position = new Vector3(10, 0, 5);
        Host.Frame();
        Assert.Equal(10, map.minicamT.position.x);
        Assert.Equal(5, map.minicamT.position.z);
        Assert.Equal(new Vector3(0, 0, 35), iconChild.localPosition);
        Assert.Equal((target.position - iconChild.parent.position).normalized, iconChild.parent.rotation * Vector3.forward);
        target.gameObject.SendMessage("OnBecameVisible");
        Assert.Null(iconChild.parent);
        Assert.Equal(target.position, iconChild.position);

        // A -1000 sideways pan leaves the camera at x 215, and closing goes back to size 30 and a
        // third-high viewport.
        l.Tap(map.minicamcollobj);
        Assert.Equal(75, map.minicam.orthographicSize);
        Assert.True(map.closebuttonGO.activeSelf && l.MainCam.minimapfing);
        Assert.False(map.minicamcollobj.activeSelf);
        Touch pan = On(l.Hud, TouchPhase.Moved);
        pan.deltaPosition = new Vector2(-1000, 0);
        Touches(pan);
        Assert.Equal(215, map.minicamT.position.x);
        l.Tap(map.closebuttonGO);
        Assert.Equal(30, map.minicam.orthographicSize);
        Assert.Equal(0.333f, map.minicam.rect.height);
        Assert.True(map.minicamcollobj.activeSelf && !l.MainCam.minimapfing);
    }

    static Vector3 ScreenSpot(Camera cam, GameObject control) => cam.WorldToScreenPoint(control.transform.position);

    /// <summary>
    /// The control starts at screen (300, 300), unlike every expected spot, and no frame is run
    /// before the checks, so placement must happen on activation.
    /// </summary>
    static GameObject Placed(Camera cam, SelectedPosition where)
    {
        GameObject control = Make("Control", cam.ScreenToWorldPoint(new Vector3(300, 300, 5)));
        control.AddComponent<Collider>();
        control.AddComponent<MeshRenderer>();
        FixedPosition5 fixedPos = control.AddComponent<FixedPosition5>();
        fixedPos.ControlsCam = cam;
        fixedPos.SelectPosition = where;
        control.SetActive(true);
        return control;
    }

    /// <summary>
    /// The numbers fit a 1280 by 720 screen with a 50-pixel inset: bottom middle is (640, 50), and
    /// depth stays 5.
    /// </summary>
    [Fact]
    public void ControlMovesToTheChosenScreenSpotAndTheThumbRecentresOnEnable()
    {
        Camera cam = Level.Make("ControlsCam", null, new Vector3(0, 500, 0)).AddComponent<Camera>();
        Vector3 spot = ScreenSpot(cam, Placed(cam, SelectedPosition.BottomMiddle));
        Near(640, spot.x, 1);
        Near(50, spot.y, 1);
        Near(5, spot.z);

        GameObject bar = Make("Bar");
        bar.AddComponent<SetThumbPos5>();
        GameObject thumb = Level.Make("Thumb", bar.transform, new Vector3(1, 0, 0));
        bar.SetActive(true);
        Assert.Equal(Vector3.zero, thumb.transform.localPosition);
    }

    /// <summary>
    /// Top y 670 is 720 - 50 and right x 1230 is 1280 - 50.
    /// </summary>
    [Fact]
    public void ControlPlacementCornersAndMiddle()
    {
        Camera cam = Level.Make("ControlsCam", null, new Vector3(0, 500, 0)).AddComponent<Camera>();
        var expected = new (SelectedPosition, float, float)[]
        {
            (SelectedPosition.TopLeft, 50, 670), (SelectedPosition.TopRight, 1230, 670),
            (SelectedPosition.BottomLeft, 50, 50), (SelectedPosition.BottomRight, 1230, 50),
            (SelectedPosition.InTheMiddle, 640, 360)
        };
        foreach (var (where, x, y) in expected)
        {
            Vector3 spot = ScreenSpot(cam, Placed(cam, where));
            Near(x, spot.x, 1);
            Near(y, spot.y, 1);
        }
    }
}
