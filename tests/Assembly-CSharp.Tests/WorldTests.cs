/*
 * Tests for scene behaviours: a ramp, cranes, a luggage loader, a message popup, a barrier, a
 * slab, excavator tracks, followers, hazard lights, trailer wheels and start switches. Each test
 * builds its objects with the LevelTest helpers, wires the component's fields by hand and
 * activates the objects. It then advances frames with Host.Frame or time with Host.Run, and
 * asserts on transforms, active flags, sounds, texture offsets or raycast hits. Trigger and
 * collision callbacks are invoked directly through SendMessage rather than by physics contacts.
 */
using UnityEngine;
using Xunit;

/// <summary>Cranes, forklift, loaders, messages and the world objects.</summary>
public class WorldTests : LevelTest
{
    /// <summary>
    /// Builds a tagged object that has a Collider, so it can be passed to trigger and collision
    /// messages and found by Hit.
    /// </summary>
    static GameObject Tagged(string name, string tag, Vector3 position = default)
    {
        GameObject go = Level.Make(name, null, position);
        go.tag = tag;
        go.AddComponent<Collider>();
        return go;
    }

    /// <summary>
    /// Casts 30 units along +z from the given point and reports the name of the first collider, or
    /// null when nothing is hit. From (50,0,-10) the ray covers z up to 20, which spans the luggage
    /// belt from z 0 to 5.
    /// </summary>
    static bool Hit(Vector3 from, out string name)
    {
        bool hit = Physics.Raycast(new Ray(from, Vector3.forward), out RaycastHit info, 30);
        name = hit ? info.collider.gameObject.name : null;
        return hit;
    }

    [Fact]
    public void RampTurnsWithinItsLimitsOnlyWhileOperatingAndNotDownWhileTheForkSensorHoldsACollider()
    {
        l = Level.Task();
        Host.Frame();
        l.RampUp.transform.parent.gameObject.SetActive(true);
        Transform ramp = l.Ramp.MovingPart;
        // StopOperating is still set, so holding the down button leaves the ramp level.
        Hold(l.RampDown, 10);
        Assert.Equal(0, ramp.localEulerAngles.x);
        l.Ramp.StopOperating = false;
        Hold(l.RampDown, 100);
        // Once operating, 100 frames of holding down leave the ramp at 330, the lower limit,
        // rather than turning further.
        Near(330, ramp.localEulerAngles.x);
        Assert.True(l.Ramp.MovementSound.isPlaying);
        Touches(On(l.RampDown, TouchPhase.Ended));
        Assert.False(l.Ramp.MovementSound.isPlaying);
        Hold(l.RampUp, 24);
        Touches(On(l.RampUp, TouchPhase.Ended));
        // Releasing a button stops the movement sound, and 24 frames of holding up bring the ramp
        // back to 340.
        Near(340, ramp.localEulerAngles.x);
        // The ramp is at 340 when SetRot(7) is called, and GetRot(7) at the end is expected to
        // return it to that angle.
        l.Ramp.SetRot(7);

        GameObject sensor = Make("ForkSensor");
        sensor.AddComponent<ForkLiftPow5>().ForkLiftScript = l.Ramp;
        sensor.SetActive(true);
        Collider load = Tagged("Load", "Untagged").GetComponent<Collider>(), other = Tagged("Other", "Untagged").GetComponent<Collider>();
        // Two colliders enter and only one leaves, so the sensor still holds a collider and
        // holding down must not lower the ramp.
        sensor.SendMessage("OnTriggerEnter", load);
        sensor.SendMessage("OnTriggerEnter", other);
        sensor.SendMessage("OnTriggerExit", load);
        Hold(l.RampDown, 10);
        Near(340, ramp.localEulerAngles.x);
        sensor.SendMessage("OnTriggerExit", other);
        // With the sensor empty, lowering resumes: 9 frames take the angle from 340 to 336.
        Hold(l.RampDown, 9);
        Near(336, ramp.localEulerAngles.x);
        l.Ramp.GetRot(7);
        Near(340, ramp.localEulerAngles.x);
    }

    [Fact]
    public void CraneBaseTurnsArmLiftsBarsGoOutAndInWithItsSound()
    {
        l = Level.Task();
        Host.Frame();
        l.CraneButtons[0].transform.parent.gameObject.SetActive(true);
        l.Crane.StopOperating = false;
        GameObject[] b = l.CraneButtons;
        // Three fingers, with IDs 0 to 2, press buttons 1, 2 and 4 at once, so base, arm and bars
        // move together for 49 frames.
        Touches(On(b[1], TouchPhase.Began, 0), On(b[2], TouchPhase.Began, 1), On(b[4], TouchPhase.Began, 2));
        Host.Frame(49);
        Near(20, l.Crane.CraneBase.localEulerAngles.y);
        Near(340, l.Crane.CraneArmHolder.localEulerAngles.x);
        Near(0.45f, l.Crane.ArmBars[1].localPosition.z);
        Assert.True(l.Crane.MovementSound.isPlaying);
        Touches(On(b[1], TouchPhase.Ended, 0), On(b[2], TouchPhase.Ended, 1), On(b[4], TouchPhase.Ended, 2));
        Assert.False(l.Crane.MovementSound.isPlaying);
        // The opposite buttons are held for 99 frames, long enough to pass every limit. The arm
        // ends exactly at 0 and bar 0 at -0.05, and the base reaches 340 within half a degree.
        Touches(On(b[0], TouchPhase.Began, 0), On(b[3], TouchPhase.Began, 1), On(b[5], TouchPhase.Began, 2));
        Host.Frame(99);
        Near(340, l.Crane.CraneBase.localEulerAngles.y, 0.5f);
        Assert.Equal(0, l.Crane.CraneArmHolder.localEulerAngles.x);
        Assert.Equal(-0.05f, l.Crane.ArmBars[0].localPosition.z);
    }

    [Fact]
    public void LuggageLoaderStopsTheVehicleAndDeliversTheBagsOneByOneOnTheMovingBelt()
    {
        Drive();
        GameObject loader = Make("LuggageLoader");
        JobCompPassLugg5 lugg = loader.AddComponent<JobCompPassLugg5>();
        lugg.VeichleScript = l.Car;
        lugg.StartPoint = Level.Make("Start", null, new Vector3(50, 0, 0)).transform;
        lugg.EndPoint = Level.Make("End", null, new Vector3(50, 0, 5)).transform;
        // Both bag templates sit at x 100, away from the ray at x 50, so a hit there can only be a
        // spawned clone.
        lugg.ObjectsToMove = new[] { Tagged("Bag0", "Untagged", new Vector3(100, 0, 0)).transform, Tagged("Bag1", "Untagged", new Vector3(100, 0, 0)).transform };
        lugg.Speed = 5;
        lugg.LuggageLoader = true;
        lugg.LuggageOnDolly = new[] { Make("DollyBag0"), Make("DollyBag1") };
        lugg.BeltRenderer = loader.AddComponent<MeshRenderer>();
        loader.SetActive(true);
        Host.Frame();
        Collider dolly = Tagged("Dolly", "luggageloader").GetComponent<Collider>();
        // Three entries of the tagged dolly leave the vehicle running; only the fourth entry stops
        // it.
        for (int i = 0; i < 3; i++)
            loader.SendMessage("OnTriggerEnter", dolly);
        Assert.False(l.Car.StopOperating);
        loader.SendMessage("OnTriggerEnter", dolly);
        Assert.True(l.Car.StopOperating);
        Host.Run(0.5f);
        // Half a second after the stop, the first clone is on the belt and the belt texture has
        // scrolled to an offset of 0.75.
        Assert.True(Hit(new Vector3(50, 0, -10), out string bag) && bag == "Bag0(Clone)");
        Near(0.75f, lugg.BeltRenderer.material.GetTextureOffset("_MainTex").y);
        Host.Run(0.6f);
        // By 1.1 seconds the first dolly bag is shown and the second is not yet shown, so bags
        // arrive one at a time.
        Assert.True(lugg.LuggageOnDolly[0].activeSelf);
        Assert.False(lugg.LuggageOnDolly[1].activeSelf);
        Host.Run(1);
        Assert.True(lugg.LuggageOnDolly[1].activeSelf);
        // After the second bag is shown, no clone remains in the ray's path.
        Assert.False(Hit(new Vector3(50, 0, -10), out _));
        float belt = lugg.BeltRenderer.material.GetTextureOffset("_MainTex").y;
        Host.Run(1);
        // Once delivery ends, the belt offset stays the same over a further second and the vehicle
        // runs again.
        Assert.Equal(belt, lugg.BeltRenderer.material.GetTextureOffset("_MainTex").y);
        Assert.False(l.Car.StopOperating);
    }

    [Fact]
    public void MessageShowsForTwoSecondsAndTheScreenFadeClearsThenHidesItself()
    {
        GameObject popup = Make("Popup");
        ShowMessage5 show = popup.AddComponent<ShowMessage5>();
        show.MessageBox = Make("Box");
        show.Message = Make("Text");
        GameObject fade = Make("Fade");
        fade.AddComponent<MeshRenderer>();
        fade.AddComponent<CamScreenFade>();
        popup.SetActive(true);
        fade.SetActive(true);
        // The box and the text are visible as soon as the popup is activated.
        Assert.True(show.MessageBox.activeSelf && show.Message.activeSelf);
        Host.Run(1);
        // After one second the fade's material alpha is about 0.292.
        Near(0.292f, fade.GetComponent<Renderer>().material.color.a, 0.01f);
        Host.Run(1);
        Assert.False(show.MessageBox.activeSelf || show.Message.activeSelf);
        Host.Run(0.1f);
        // The fade object turns itself off shortly after the message hides.
        Assert.False(fade.activeSelf);
    }

    [Fact]
    public void BarrierOpensForAVehicleAndClosesOnlyWhenEveryEntryHasLeft()
    {
        GameObject gate = Make("Gate");
        Barrier5 barrier = gate.AddComponent<Barrier5>();
        barrier.barrier = Level.Make("Arm", gate.transform).transform;
        barrier.direction = new Vector3(0, 0, 90);
        gate.SetActive(true);
        // Both tags, veichle and trailer, count as entries, so the gate tracks two entries at
        // once.
        Collider truck = Tagged("Truck", "veichle").GetComponent<Collider>(), trailer = Tagged("Trailer", "trailer").GetComponent<Collider>();
        gate.SendMessage("OnTriggerEnter", truck);
        gate.SendMessage("OnTriggerEnter", trailer);
        Host.Run(1);
        // localEulerAngles reports 0 to 360, so subtracting 360 gives the signed angle. After one
        // second the arm has swung to about -40.8 degrees on its way to -90.
        Near(-40.8f, barrier.barrier.localEulerAngles.z - 360, 0.1f);
        gate.SendMessage("OnTriggerExit", truck);
        Host.Run(3);
        // The trailer is still inside, so the arm holds fully open at -90 instead of closing.
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, -90), barrier.barrier.localRotation) < 0.1f);
        gate.SendMessage("OnTriggerExit", trailer);
        Host.Run(3);
        // With every entry gone, the arm returns to its rest rotation.
        Assert.True(Quaternion.Angle(Quaternion.identity, barrier.barrier.localRotation) < 0.1f);
    }

    [Fact]
    public void SlabDropsWhenAVehicleHitsItAndAPowHitSpawnsTheEffectForTwoSeconds()
    {
        GameObject slab = Make("Slab", new Vector3(0, 0, 20));
        Rigidbody body = slab.AddComponent<Rigidbody>();
        body.isKinematic = true;
        // The effect template is placed at x 1000, so the ray along x 0 only finds the spawned
        // copy.
        slab.AddComponent<BrokenSlab5>().SlabDropEffect = Tagged("Effect", "Untagged", new Vector3(1000, 0, 0));
        slab.SetActive(true);
        Host.Frame();
        slab.SendMessage("OnCollisionEnter", new Collision(Tagged("Hook", "pow").GetComponent<Collider>()));
        // A pow hit spawns the effect clone in the ray's path but leaves the slab kinematic.
        Assert.True(Hit(new Vector3(0, 0, 10), out string effect) && effect == "Effect(Clone)");
        Assert.True(body.isKinematic);
        slab.SendMessage("OnCollisionEnter", new Collision(Tagged("Truck", "veichle").GetComponent<Collider>()));
        // A vehicle hit turns off kinematic, so physics can drop the slab.
        Assert.False(body.isKinematic);
        Host.Run(2);
        // Two seconds later the spawned effect is gone.
        Assert.False(Hit(new Vector3(0, 0, 10), out _));
    }

    [Fact]
    public void ExcavatorTracksScrollWithTravelAndOnlyOneSideWhileTurning()
    {
        GameObject excavator = Make("Excavator");
        ExcavatorChain5 chain = excavator.AddComponent<ExcavatorChain5>();
        chain.BothInnerTextures = new Renderer[] { Make("InnerR").AddComponent<MeshRenderer>(), Make("InnerL").AddComponent<MeshRenderer>() };
        chain.BothOuterTextures = new Renderer[] { Make("OuterR").AddComponent<MeshRenderer>(), Make("OuterL").AddComponent<MeshRenderer>() };
        chain.CarRigidBody = excavator.AddComponent<Rigidbody>();
        chain.CarRigidBody.velocity = new Vector3(0, 0, 2);
        chain.CarTransform = excavator.transform;
        chain.AnyWheel = excavator.AddComponent<WheelCollider>();
        excavator.SetActive(true);
        Host.Frame();
        // Driving forward at 2 units per second scrolls the inner tracks to +0.04 and the outer
        // tracks to -0.04 in a frame.
        Near(0.04f, chain.BothInnerTextures[1].material.GetTextureOffset("_MainTex").y);
        Near(-0.04f, chain.BothOuterTextures[1].material.GetTextureOffset("_MainTex").y);
        chain.AnyWheel.steerAngle = 10;
        Host.Frame();
        // While steering, inner track 0 keeps advancing (0.04 to 0.08) and inner track 1 stays at
        // 0.04.
        Near(0.08f, chain.BothInnerTextures[0].material.GetTextureOffset("_MainTex").y);
        Near(0.04f, chain.BothInnerTextures[1].material.GetTextureOffset("_MainTex").y);
    }

    [Fact]
    public void FollowersTakeTheirTargetsPlace()
    {
        GameObject target = Level.Make("Target", null, new Vector3(4, 5, 6));
        // The projector starts at y 10 and the holder at the origin.
        GameObject follower = Make("Follower"), projector = Make("Projector", new Vector3(0, 10, 0)), holder = Make("Holder");
        FollowPosition5 follow = follower.AddComponent<FollowPosition5>();
        follow.mytransform = follower.transform;
        follow.PositionToFollow = target.transform;
        ProjectorFollow project = projector.AddComponent<ProjectorFollow>();
        project.Target = target.transform;
        project.ThisTransform = projector.transform;
        Hydraulics5 hydraulics = holder.AddComponent<Hydraulics5>();
        hydraulics.HydraulicHolder = holder.transform;
        hydraulics.HydraulicShaft = Level.Make("Shaft", null).transform;
        hydraulics.HydraulicShaftPosObj = target.transform;
        follower.SetActive(true);
        projector.SetActive(true);
        holder.SetActive(true);
        Host.Frame();
        Assert.Equal(target.transform.position, follower.transform.position);
        // The projector takes the target's x and z but keeps its own height: (4,5,6) becomes
        // (4,10,6).
        Assert.Equal(new Vector3(4, 10, 6), projector.transform.position);
        Assert.Equal(target.transform.position, hydraulics.HydraulicShaft.position);
        // The holder is at the origin, so facing the target means its forward axis equals the
        // target position normalised.
        Assert.Equal(target.transform.position.normalized, holder.transform.rotation * Vector3.forward);
    }

    [Fact]
    public void HazardLightsFlashEveryPointSevenSeconds()
    {
        GameObject hazard = Make("Hazard");
        HazardLights5 lights = hazard.AddComponent<HazardLights5>();
        lights.IndicatorsObject = Make("Indicators");
        hazard.SetActive(true);
        Host.Run(0.5f);
        // The indicators are on at 0.5 s, off at 0.8 s and on again at 1.5 s, which is one flip at
        // 0.7 s and another at 1.4 s.
        Assert.True(lights.IndicatorsObject.activeSelf);
        Host.Run(0.3f);
        Assert.False(lights.IndicatorsObject.activeSelf);
        Host.Run(0.7f);
        Assert.True(lights.IndicatorsObject.activeSelf);
    }

    [Fact]
    public void TrailerWheelsFollowTheirColliders()
    {
        GameObject trailer = Make("Trailer");
        Trailer5 t = trailer.AddComponent<Trailer5>();
        t.ColliderWheels = new[] { Level.Make("WheelCollider", trailer.transform, new Vector3(1, 0, 2)).AddComponent<WheelCollider>() };
        t.VisualWheels = new[] { Level.Make("Wheel", trailer.transform).transform };
        t.ColliderWheels[0].transform.localEulerAngles = new Vector3(30, 0, 0);
        trailer.SetActive(true);
        Host.Frame();
        // The visual wheel takes the collider's world position (1,0,2) and its 30 degree tilt on
        // x.
        Assert.Equal(new Vector3(1, 0, 2), t.VisualWheels[0].position);
        Near(30, t.VisualWheels[0].eulerAngles.x);
    }

    [Fact]
    public void KeyAFoldsTheCrane()
    {
        GameObject crane = Make("Crane");
        WindUpCrane5 wind = crane.AddComponent<WindUpCrane5>();
        wind.CraneBase = Level.Make("Base", crane.transform).transform;
        wind.CraneArmHolder = Level.Make("Holder", wind.CraneBase).transform;
        wind.ArmBars = new[] { Level.Make("Bar", wind.CraneArmHolder, new Vector3(0, 0, 0.5f)).transform };
        wind.CraneBase.localEulerAngles = new Vector3(0, 20, 0);
        wind.CraneArmHolder.localEulerAngles = new Vector3(340, 0, 0);
        crane.SetActive(true);
        Input.SetKey("a", true);
        Host.Frame(10);
        // While A is held, the bar retracts 0.1 units per second of deltaTime, giving 0.5 minus 10
        // frames times 0.1 times deltaTime.
        Near(0.5f - 10 * 0.1f * Time.deltaTime, wind.ArmBars[0].localPosition.z, 0.0001f);
        Input.SetKey("a", false);
        Host.Run(10);
        // The key is released before this run, yet folding completes: the bar reaches -0.05 and
        // base and arm return to zero rotation.
        Assert.Equal(-0.05f, wind.ArmBars[0].localPosition.z);
        Assert.Equal(0, wind.CraneBase.localRotation.y);
        Assert.Equal(0, wind.CraneArmHolder.localRotation.x);
    }

    [Fact]
    public void StartSwitchesTurnWheelCollidersAndKinematicOnAndOff()
    {
        GameObject switches = Make("Switches");
        var enable = switches.AddComponent<EnableWheelcollidersTeldetix>();
        var disable = switches.AddComponent<DisableWheelcollidersTeldetix>();
        // The enable component gets the off objects and the disable component gets the on objects.
        GameObject[] off = new GameObject[6], on = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            off[i] = Make("Off" + i);
            on[i] = Level.Make("On" + i, null);
        }
        (enable.wheelcollider1, enable.wheelcollider2, enable.wheelcollider3, enable.wheelcollider4, enable.wheelcollider5, enable.wheelcollider6) = (off[0], off[1], off[2], off[3], off[4], off[5]);
        (disable.wheelcollider1, disable.wheelcollider2, disable.wheelcollider3, disable.wheelcollider4, disable.wheelcollider5, disable.wheelcollider6) = (on[0], on[1], on[2], on[3], on[4], on[5]);
        Rigidbody kinematic = switches.AddComponent<Rigidbody>(), moving = Level.Make("Body", null).AddComponent<Rigidbody>();
        // The body starts kinematic, so the test can show makeunkinematicTeldetix clearing the
        // flag. The other body starts non-kinematic, so it can show makeKinematicTeldetix setting
        // it.
        moving.isKinematic = true;
        switches.AddComponent<makeKinematicTeldetix>().RigidBody = kinematic;
        switches.AddComponent<makeunkinematicTeldetix>().RigidBody = moving;
        switches.SetActive(true);
        Host.Frame();
        // After one frame, each of the six objects on enable is active and each of the six on
        // disable is inactive.
        Assert.All(off, o => Assert.True(o.activeSelf));
        Assert.All(on, o => Assert.False(o.activeSelf));
        Assert.True(kinematic.isKinematic);
        Assert.False(moving.isKinematic);
    }
}
