/*
 * Runs one scripted session of a level and prints a line after each step showing what the scripts
 * changed. Main resets the host, then plays the task level, or the free level when the first
 * argument is "free". Both paths keep the built Level in the static field l, which Steer and
 * Active read. Each step sets touches through Touches or Level.Tap and advances with Host.Frame or
 * Host.Run. Where physics would act, the code moves objects or sends OnTriggerEnter and
 * OnTriggerExit itself, and every step starts from the state the one before left behind.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the task level, or with "free" the free level, on the Unity stand-in with scripted touches,
/// and prints what the scripts did.
/// </summary>
public static class Program
{
    /// <summary>
    /// Shared by the helpers; Task() or Free() sets it before any of them run.
    /// </summary>
    static Level l;

    public static void Main(string[] args)
    {
        // The reset comes before either level is built.
        Host.Reset();
        if (args.Length > 0 && args[0] == "free")
            Free();
        else
            Task();
    }

    static void Say(string what) => Console.WriteLine(what);

    /// <summary>
    /// Replaces the whole touch list and runs one frame; the example resends a held touch each
    /// frame with the Stationary phase.
    /// </summary>
    static void Touches(params Touch[] touches)
    {
        Input.SetTouches(touches);
        Host.Frame();
    }

    /// <summary>
    /// Front wheels 0 and 1, printed to one decimal.
    /// </summary>
    static string Steer() => $"steer angles {l.Wheels[0].steerAngle:F1}, {l.Wheels[1].steerAngle:F1}";

    /// <summary>
    /// Uses activeInHierarchy, so a child of a hidden parent reads hidden even when its own flag is
    /// on.
    /// </summary>
    static string Active(params GameObject[] objects) => string.Join(", ", Array.ConvertAll(objects, o => o.name + (o.activeInHierarchy ? " shown" : " hidden")));

    static void Task()
    {
        l = Level.Task();
        // One frame lets the scripts start before the first reading.
        Host.Frame();
        Say($"task level '{SceneManager.GetActiveScene().name}': {Active(l.StartMenu.gameObject, l.CarTask.gameObject)}, camera menuopen {l.MainCam.menuopen}");
        l.Tap(l.PlayButton);
        Say($"Play tapped: sound playing {l.StartMenu.PlayButtonSound.isPlaying}, animation playing {l.StartMenu.PlayButtonAnimation.isPlaying}");
        // Half a second for the Play button's clip before the menu is checked again.
        Host.Run(0.5f);
        Say($"after the clip: {Active(l.StartMenu.gameObject, l.CarTask.gameObject)}, camera menuopen {l.MainCam.menuopen}");
        Say($"car task: progress {PlayerPrefs.GetInt(Level.TaskScene)}, SteerID {PlayerPrefs.GetInt("SteerID")}, {Active(l.Pedals, l.SteerControls[0], l.PauseButton, l.SwitchCamButton, l.MiniMap.gameObject, l.CarTask.Message)}, camera target {l.MainCam.target.name}");
        Host.Run(2);
        Say($"engine started: {!l.Car.StopOperating}, engine sound {l.Car.VeichleSound.isPlaying}");

        // Every wheel reports rpm 60, as physics would for a turning wheel, before the gas pedal
        // is touched.
        foreach (WheelCollider w in l.Wheels)
            w.rpm = 60;
        Touches(l.TouchOn(l.GasPedal, TouchPhase.Began));
        Touches(l.TouchOn(l.GasPedal, TouchPhase.Stationary));
        Say($"gas pedal held: motor torque {l.Wheels[0].motorTorque:F1}, brake {l.Wheels[0].brakeTorque}, smoke {l.Car.smoke.isPlaying}");
        // Finger 0 keeps the gas held while finger 1 begins 60 pixels straight above the steering
        // wheel's centre.
        Touches(l.TouchOn(l.GasPedal, TouchPhase.Stationary), l.TouchOn(l.SteerWheel.gameObject, TouchPhase.Began, 1, 0, 60));
        // Finger 1 moves to (10i, 60 - i²) from the centre: (10, 59), (20, 56), (30, 51), (40,
        // 44), (50, 35), (60, 24), going clockwise from the top toward the right.
        for (int i = 1; i <= 6; i++)
            Touches(l.TouchOn(l.GasPedal, TouchPhase.Stationary), l.TouchOn(l.SteerWheel.gameObject, TouchPhase.Moved, 1, 10 * i, 60 - i * i));
        Say($"steering wheel turned right: {Steer()}");
        // Finger 1 ends where its last move left it, at (60, 24), on the same frame that the gas
        // finger lifts.
        Touches(l.TouchOn(l.GasPedal, TouchPhase.Ended), l.TouchOn(l.SteerWheel.gameObject, TouchPhase.Ended, 1, 60, 24));
        Host.Run(1);
        Say($"both released: motor torque {l.Wheels[0].motorTorque:F1}, {Steer()}");

        l.Tap(l.PauseButton);
        Say($"pause tapped: {Active(l.PauseMenu.gameObject, l.AICars, l.PauseButton, l.CarTask.Message)}, vehicle stopped {l.Car.StopOperating}");
        l.Tap(l.Settings);
        Say($"settings tapped: {Active(l.SettingsMenu.gameObject, l.Pedals, l.SteerControls[0])}");
        // Settings button 1 picks the steer buttons; button 5 then closes the menu, followed by
        // half a second before the reading.
        l.Tap(l.SettingsButtons[1]);
        Say($"steer buttons picked: SteerID {PlayerPrefs.GetInt("SteerID")}, {Active(l.Ticks[0], l.Ticks[1])}");
        l.Tap(l.SettingsButtons[5]);
        Host.Run(0.5f);
        Say($"settings closed: {Active(l.SettingsMenu.gameObject, l.PauseMenu.gameObject, l.Pedals, l.SteerControls[1])}");
        l.Tap(l.Resume);
        Host.Run(1.1f);
        Say($"resumed: {Active(l.PauseMenu.gameObject, l.AICars, l.PauseButton)}, vehicle running {!l.Car.StopOperating}");
        // The right steer button is held for eleven frames: one Began and ten Stationary.
        Touches(l.TouchOn(l.SteerButtons.rightbutton.gameObject, TouchPhase.Began));
        for (int i = 0; i < 10; i++)
            Touches(l.TouchOn(l.SteerButtons.rightbutton.gameObject, TouchPhase.Stationary));
        Say($"right steer button held: {Steer()}");
        Touches(l.TouchOn(l.SteerButtons.rightbutton.gameObject, TouchPhase.Ended));
        Host.Frame();
        Say($"released: {Steer()}");

        l.Tap(l.SwitchCamButton);
        Say($"switch camera: {Active(l.MainCam.gameObject, l.Interior)}, car mesh shown {l.MeshModel.GetComponent<MeshRenderer>().enabled}, stored Camera {PlayerPrefs.GetInt("Camera")}");
        l.Tap(l.SwitchCamButton);
        Say($"switch camera again: {Active(l.MainCam.gameObject, l.Interior)}, stored Camera {PlayerPrefs.GetInt("Camera")}");

        // Physics' part: the vehicle reaches the destination and its trigger is told.
        l.Vehicle.transform.position = l.Destination.transform.position;
        l.Destination.gameObject.SendMessage("OnTriggerEnter", l.Vehicle.GetComponent<Collider>());
        Host.Frame();
        Say($"vehicle at the destination: {Active(l.NextTaskButt)}");
        l.Tap(l.NextTaskButt);
        Say($"next task tapped: {Active(l.CarTask.gameObject, l.CraneTask.gameObject, l.Pedals, l.SteerControls[1])}, vehicle stopped {l.Car.StopOperating}, saved {PlayerPrefs.GetInt(Level.TaskScene + "Saved")} at z {PlayerPrefs.GetFloat(Level.TaskScene + "0PosZ"):F1}");

        Say($"crane task: progress {PlayerPrefs.GetInt(Level.TaskScene)}, crane operating {!l.Crane.StopOperating}, camera target {l.MainCam.target.name}, {Active(l.CraneButtons[0])}");
        // Three fingers at once: 0 on ArmUp (index 2), 1 on BarsOut (index 4) and 2 on BaseRight
        // (index 1).
        Touches(l.TouchOn(l.CraneButtons[2], TouchPhase.Began, 0), l.TouchOn(l.CraneButtons[4], TouchPhase.Began, 1), l.TouchOn(l.CraneButtons[1], TouchPhase.Began, 2));
        Host.Run(1);
        Say($"arm up, bars out, base right held 1 s: base y {l.Crane.CraneBase.localEulerAngles.y:F1}, arm x {l.Crane.CraneArmHolder.localEulerAngles.x:F1}, bars z {l.Crane.ArmBars[0].localPosition.z:F2}, sound {l.Crane.MovementSound.isPlaying}");
        Touches(l.TouchOn(l.CraneButtons[2], TouchPhase.Ended, 0), l.TouchOn(l.CraneButtons[4], TouchPhase.Ended, 1), l.TouchOn(l.CraneButtons[1], TouchPhase.Ended, 2));
        Say($"released: sound {l.Crane.MovementSound.isPlaying}");
        // The pallet has no parent; it enters the check collider before the two slabs reach the
        // load area, whose NeedCollisions is 2, and leaves afterwards.
        GameObject pallet = Level.Make("Pallet", null);
        pallet.tag = "pallet";
        Collider palletColl = pallet.AddComponent<Collider>();
        l.CheckCollider.gameObject.SendMessage("OnTriggerEnter", palletColl);
        for (int i = 0; i < 2; i++)
        {
            GameObject slab = Level.Make("Slab" + i, null);
            slab.tag = "slab";
            l.LoadArea.gameObject.SendMessage("OnTriggerEnter", slab.AddComponent<Collider>());
        }
        Host.Frame();
        Say($"two slabs in, a pallet on the check collider: crane task open {l.CraneTask.gameObject.activeSelf}");
        l.CheckCollider.gameObject.SendMessage("OnTriggerExit", palletColl);
        Host.Frame();
        Say($"pallet gone: crane operating {!l.Crane.StopOperating}, {Active(l.CraneButtons[0])}, folding the crane");
        // Twenty seconds are given to the fold before its state is read.
        Host.Run(20);
        Say($"folded: bars z {l.Crane.ArmBars[0].localPosition.z:F2}, base y {l.Crane.CraneBase.localRotation.y:F2}, arm x {l.Crane.CraneArmHolder.localRotation.x:F2}; {Active(l.CraneTask.gameObject, l.DualTask.gameObject)}");

        Host.Run(2);
        Say($"dual-machine task: progress {PlayerPrefs.GetInt(Level.TaskScene)}, {Active(l.SwitchMachButt, l.Pedals, l.SteerControls[1])}, vehicle running {!l.Car.StopOperating}");
        l.Tap(l.SwitchMachButt);
        Say($"switch machine: {Active(l.Pedals, l.CraneButtons[0])}, crane operating {!l.Crane.StopOperating}, camera target {l.MainCam.target.name}");
        // Finger 0 holds BarsOut for one second.
        Touches(l.TouchOn(l.CraneButtons[4], TouchPhase.Began));
        Host.Run(1);
        Touches(l.TouchOn(l.CraneButtons[4], TouchPhase.Ended));
        Say($"bars out: z {l.Crane.ArmBars[0].localPosition.z:F2}");
        l.Tap(l.SwitchMachButt);
        Say($"switch back: crane folding, {Active(l.Pedals)}");
        Host.Run(10);
        Say($"folded: bars z {l.Crane.ArmBars[0].localPosition.z:F2}; {Active(l.Pedals, l.CraneButtons[0])}, camera target {l.MainCam.target.name}");
        // A container tagged "liftobject" enters the slot, which needs one collision.
        GameObject container = Level.Make("Container", null);
        container.tag = "liftobject";
        l.Slot.gameObject.SendMessage("OnTriggerEnter", container.AddComponent<Collider>());
        Host.Frame();
        Say($"container lowered into the slot: {Active(l.Slot.Message)}");
        Host.Run(2);
        Say($"after 2 s: {Active(l.Slot.Message, l.Slot.gameObject, l.NextTaskButt)}");
        l.Tap(l.NextTaskButt);
        Say($"done tapped: {Active(l.DualTask.gameObject, l.LevelComplete, l.Pedals)}");
    }

    static void Free()
    {
        l = Level.Free();
        Host.Frame();
        Say($"free level '{SceneManager.GetActiveScene().name}': {Active(l.Tutorial.AllScreens[0], l.Pedals, l.PauseButton)}, vehicle stopped {l.Car.StopOperating}");
        // Four taps for four screens, each followed by half a second.
        for (int screen = 1; screen <= 4; screen++)
        {
            l.Tap(l.NextScreenButt);
            Host.Run(0.5f);
            Say($"next tapped: {Active(l.Tutorial.AllScreens)}, tutorial {(l.Tutorial.gameObject.activeSelf ? "open" : "closed")}");
        }
        Host.Run(2);
        Say($"game started: {Active(l.Pedals, l.SteerControls[0], l.PauseButton)}, vehicle running {!l.Car.StopOperating}");

        foreach (WheelCollider w in l.Wheels)
            w.rpm = 60;
        Touches(l.TouchOn(l.GasPedal, TouchPhase.Began));
        Host.Frame();
        Say($"gas pedal held: motor torque {l.Wheels[0].motorTorque:F1}");
        // Physics' part: the car drives on to the mode trigger and both are told.
        l.Vehicle.transform.position = new Vector3(28, 0, 29);
        l.Vehicle.transform.eulerAngles = new Vector3(0, 45, 0);
        l.Car.ThisRigidBody.velocity = new Vector3(4, 0, 4);
        Host.Frame();
        Say($"driving: minimap camera at x {l.FreeMiniMap.minicamT.position.x:F1}, z {l.FreeMiniMap.minicamT.position.z:F1}");
        Touches(l.TouchOn(l.GasPedal, TouchPhase.Ended));
        // Sent to the Vehicle, where PosCheck_ModeMenuTrig5 lives, carrying the trigger's
        // collider.
        l.Vehicle.SendMessage("OnTriggerEnter", l.ModeTrigger.GetComponent<Collider>());
        Host.Frame();
        Say($"mode trigger '{l.ModeTrigger.name}' entered: {Active(l.ModeButton)} with texture {l.PosCheck.ModeMenuButtRend.material.mainTexture.name}");
        l.Tap(l.ModeButton);
        // The stored values are read under the FreeScene prefix, along with the scene that is
        // active after the tap.
        Say($"mode button tapped: stored x {PlayerPrefs.GetFloat(Level.FreeScene + "PosX"):F1}, z {PlayerPrefs.GetFloat(Level.FreeScene + "PosZ"):F1}, rotation y {PlayerPrefs.GetFloat(Level.FreeScene + "RotY"):F1}; scene now '{SceneManager.GetActiveScene().name}'");

        // Back from the mode: the free level is loaded again.
        l = Level.Free();
        Host.Frame();
        Say($"free level loaded again: car at {l.Vehicle.transform.position}, rotation y {l.Vehicle.transform.eulerAngles.y:F1}");
    }
}
