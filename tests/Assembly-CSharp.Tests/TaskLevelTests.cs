/*
 * Runs the task level through its chain: the start menu opens the car task, the car task hands
 * over to the crane task, and that hands over to the dual-machine task or level complete. Tests
 * start a task by activating its object and fire triggers with SendMessage and made colliders.
 * Progress is read from PlayerPrefs under Level.TaskScene. Fields set before the first Host.Frame
 * shape the level as built, and reactivating a task object starts it again. The last tests cover
 * the pause, settings and camera menus over a running car.
 */
using UnityEngine;
using Xunit;

/// <summary>The task level: start menu, car, crane and dual-machine tasks, slots, loaders, menus.</summary>
public class TaskLevelTests : LevelTest
{
    /// <summary>
    /// The sound and animation start at the tap, but the task opens only after 0.5 s.
    /// </summary>
    [Fact]
    public void StartMenuPlayOpensTheTaskAfterTheClip()
    {
        l = Level.Task();
        Host.Frame();
        Assert.True(l.MainCam.menuopen);
        l.Tap(l.PlayButton);
        Assert.True(l.StartMenu.PlayButtonSound.isPlaying);
        Assert.True(l.StartMenu.PlayButtonAnimation.isPlaying);
        Assert.False(l.CarTask.gameObject.activeSelf);
        Host.Run(0.5f);
        Assert.True(l.CarTask.gameObject.activeSelf);
        Assert.False(l.StartMenu.gameObject.activeSelf);
        Assert.False(l.MainCam.menuopen);
    }

    /// <summary>
    /// SteerID set after building but before the first frame still picks SteerControls[1]. A
    /// 30-frame hold is expected to stop at 30.
    /// </summary>
    [Fact]
    public void CarTaskJoinsItsControlsAndEndsWithASaveThatTheNextLoadPutsBack()
    {
        l = Level.Task();
        PlayerPrefs.SetInt("SteerID", 1);
        Host.Frame();
        l.CarTask.gameObject.SetActive(true);
        Host.Run(2.1f);
        Assert.True(l.Pedals.activeSelf && l.SteerControls[1].activeSelf && !l.SteerControls[0].activeSelf);
        Assert.Same(l.SteerControls[3], l.CarTask.SteerControls[3]);
        Assert.True(l.CarTask.Message.activeSelf && l.PauseButton.activeSelf && l.MiniMap.gameObject.activeSelf && l.SwitchCamButton.activeSelf);
        Assert.Same(l.Vehicle.transform, l.MainCam.target);
        Assert.Equal(1, PlayerPrefs.GetInt(Level.TaskScene));
        Hold(l.SteerButtons.rightbutton.gameObject, 30);
        Assert.Equal(30, l.Wheels[1].steerAngle);

        // Finishing saves 1 under the scene name plus Saved, and a fresh level starts the car at
        // the destination.
        l.Vehicle.transform.position = l.Destination.transform.position;
        l.Destination.gameObject.SendMessage("OnTriggerEnter", l.Vehicle.GetComponent<Collider>());
        Assert.True(l.NextTaskButt.activeSelf);
        l.Tap(l.NextTaskButt);
        Assert.True(l.Car.StopOperating);
        Assert.False(l.Pedals.activeSelf || l.SteerControls[1].activeSelf || l.NextTaskButt.activeSelf);
        Assert.True(l.CraneTask.gameObject.activeSelf);
        Assert.False(l.CarTask.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(Level.TaskScene + "Saved"));

        l = Level.Task();
        Host.Frame();
        Assert.Equal(l.Destination.transform.position, l.Vehicle.transform.position);
    }

    /// <summary>
    /// With LastTask set, the same finish opens level complete and writes no Saved key.
    /// </summary>
    [Fact]
    public void TheLastCarTaskShowsTheLevelCompleteMenu()
    {
        l = Level.Task();
        l.CarTask.LastTask = true;
        Host.Frame();
        l.CarTask.gameObject.SetActive(true);
        Host.Frame();
        l.Destination.gameObject.SendMessage("OnTriggerEnter", l.Vehicle.GetComponent<Collider>());
        l.Tap(l.NextTaskButt);
        Assert.True(l.LevelComplete.activeSelf);
        Assert.False(l.CraneTask.gameObject.activeSelf);
        Assert.False(PlayerPrefs.HasKey(Level.TaskScene + "Saved"));
    }

    /// <summary>
    /// StopOperating is cleared first, so the assert proves that enabling the crane task stops the
    /// car. After two slabs the crane stops at once, but the dual task waits until arm bar 1 is
    /// back at z -0.05.
    /// </summary>
    [Fact]
    public void CraneTaskOnTheCraneTruckFoldsTheCraneBeforeTheNextTask()
    {
        l = Level.Task();
        Host.Frame();
        l.Car.StopOperating = false;
        l.CraneTask.gameObject.SetActive(true);
        Assert.False(l.Crane.StopOperating);
        Assert.True(l.Car.StopOperating);
        Assert.Same(l.Crane.CraneBase, l.MainCam.target);
        Hold(l.CraneButtons[4], 50);
        Touches(On(l.CraneButtons[4], TouchPhase.Ended));

        for (int i = 0; i < 2; i++)
        {
            GameObject slab = Make("Slab");
            slab.tag = "slab";
            l.LoadArea.gameObject.SendMessage("OnTriggerEnter", slab.AddComponent<Collider>());
        }
        Host.Frame();
        Assert.True(l.Crane.StopOperating);
        Assert.False(l.CraneButtons[0].activeInHierarchy);
        Assert.False(l.DualTask.gameObject.activeSelf);
        Host.Run(20);
        Assert.Equal(-0.05f, l.Crane.ArmBars[1].localPosition.z);
        Assert.True(l.DualTask.gameObject.activeSelf);
        Assert.False(l.CraneTask.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(Level.TaskScene + "Saved"));
    }

    /// <summary>
    /// The ramp is reset to identity before the closing run with TaskID 4, so an angle of 330 shows
    /// the closer read back a stored rotation.
    /// </summary>
    [Fact]
    public void ClosingRampsTaskPutsBackTheRampThatTheOpeningTaskStoredUnderItsIdPlusTwo()
    {
        l = Level.Task();
        Host.Frame();
        CraneTask5 t = l.CraneTask;
        t.UsingCraneSingle = true;
        t.OpenRampsTask = true;
        t.IsThisCraneTruck = false;
        t.AllControlsObject = l.RampUp.transform.parent.gameObject;
        t.gameObject.SetActive(true);
        Hold(l.RampDown, 100);
        t.gameObject.SendMessage("LastBitDone");
        Assert.True(l.Ramp.StopOperating);
        Assert.False(l.Ramp.MovementSound.isPlaying);
        Assert.True(l.DualTask.gameObject.activeSelf);

        l.Ramp.transform.localRotation = Quaternion.identity;
        t.OpenRampsTask = false;
        t.CloseRampsTask = true;
        t.TaskID = 4;
        t.gameObject.SetActive(true);
        Near(330, l.Ramp.transform.localEulerAngles.x);
    }

    /// <summary>
    /// IsThisCraneTruck is false, so each switch hands over controls, camera and running state at
    /// once. The next button is turned on by hand.
    /// </summary>
    [Fact]
    public void SwitchMachineSwapsTruckAndCraneAndDoneEndsTheTask()
    {
        l = Level.Task();
        l.DualTask.IsThisCraneTruck = false;
        Host.Frame();
        l.DualTask.gameObject.SetActive(true);
        Host.Run(2.1f);
        l.Tap(l.SwitchMachButt);
        Assert.False(l.Pedals.activeSelf || l.SteerControls[0].activeSelf);
        Assert.True(l.CraneButtons[0].activeInHierarchy && !l.Crane.StopOperating && l.Car.StopOperating);
        Assert.Same(l.Crane.CraneBase, l.MainCam.target);
        l.Tap(l.SwitchMachButt);
        Assert.True(l.Pedals.activeSelf && l.SteerControls[0].activeSelf && l.Crane.StopOperating);
        Assert.Same(l.Vehicle.transform, l.MainCam.target);
        l.NextTaskButt.SetActive(true);
        l.Tap(l.NextTaskButt);
        Assert.True(l.LevelComplete.activeSelf);
        Assert.False(l.DualTask.gameObject.activeSelf || l.Pedals.activeSelf);
    }

    /// <summary>
    /// On the crane truck, switching back holds the pedals off until both arm bars and both
    /// rotations are back at rest.
    /// </summary>
    [Fact]
    public void CraneTruckSwitchBackFoldsTheCraneBeforeTheTruckGetsItsControls()
    {
        l = Level.Task();
        Host.Frame();
        l.DualTask.gameObject.SetActive(true);
        l.Tap(l.SwitchMachButt);
        Touches(On(l.CraneButtons[1], TouchPhase.Began, 0), On(l.CraneButtons[2], TouchPhase.Began, 1), On(l.CraneButtons[4], TouchPhase.Began, 2));
        Host.Run(1);
        Touches(On(l.CraneButtons[1], TouchPhase.Ended, 0), On(l.CraneButtons[2], TouchPhase.Ended, 1), On(l.CraneButtons[4], TouchPhase.Ended, 2));
        l.Tap(l.SwitchMachButt);
        Assert.False(l.Pedals.activeSelf);
        Host.Run(2);
        Assert.False(l.Pedals.activeSelf);
        Host.Run(10);
        Assert.Equal(-0.05f, l.Crane.ArmBars[0].localPosition.z);
        Assert.Equal(-0.05f, l.Crane.ArmBars[1].localPosition.z);
        Assert.Equal(0, l.Crane.CraneBase.localRotation.y);
        Assert.Equal(0, l.Crane.CraneArmHolder.localRotation.x);
        Assert.True(l.Pedals.activeSelf && l.Crane.StopOperating);
        Assert.Same(l.Vehicle.transform, l.MainCam.target);
    }

    /// <summary>
    /// The second guide mark is added before the first frame. A further EnableGuideMarkBox past it
    /// shows the next button.
    /// </summary>
    [Fact]
    public void SlotDoneShowsTheMessageTwoSecondsThenTheNextGuideMarkAndTurnsOff()
    {
        l = Level.Task();
        GameObject nextMark = Level.Make("GuideMark2", null, default, false);
        l.LiftSlots.GuideMarkBoxes = new[] { l.LiftSlots.GuideMarkBoxes[0], nextMark };
        Host.Frame();
        l.DualTask.gameObject.SetActive(true);
        GameObject load = Make("Container");
        load.tag = "liftobject";
        l.Slot.gameObject.SendMessage("OnTriggerEnter", load.AddComponent<Collider>());
        Assert.True(l.Slot.Message.activeSelf);
        Host.Run(2);
        Assert.False(l.Slot.Message.activeSelf || l.Slot.gameObject.activeSelf || l.NextTaskButt.activeSelf);
        Assert.True(nextMark.activeSelf);
        l.LiftSlots.EnableGuideMarkBox();
        Assert.True(l.NextTaskButt.activeSelf);
    }

    /// <summary>
    /// Enter, exit, enter leaves the count at 1. One more entry of the same collider reaches 2, so
    /// entries are counted rather than distinct colliders.
    /// </summary>
    [Fact]
    public void SlotExitTakesOneOffTheCount()
    {
        l = Level.Task();
        l.Slot.NeedCollisions = 2;
        Host.Frame();
        l.DualTask.gameObject.SetActive(true);
        GameObject load = Make("Container");
        load.tag = "liftobject";
        Collider coll = load.AddComponent<Collider>();
        l.Slot.gameObject.SendMessage("OnTriggerEnter", coll);
        l.Slot.gameObject.SendMessage("OnTriggerExit", coll);
        l.Slot.gameObject.SendMessage("OnTriggerEnter", coll);
        Assert.False(l.Slot.Message.activeSelf);
        l.Slot.gameObject.SendMessage("OnTriggerEnter", coll);
        Assert.True(l.Slot.Message.activeSelf);
    }

    /// <summary>
    /// The same slab entering twice completes the load, but the task ends only a frame after the
    /// last of the two pallets leaves.
    /// </summary>
    [Fact]
    public void PalletOnTheCheckColliderHoldsTheSlabTaskBackUntilItLeaves()
    {
        l = Level.Task();
        l.CraneTask.IsThisCraneTruck = false;
        Host.Frame();
        l.CraneTask.gameObject.SetActive(true);
        GameObject pallet = Make("Pallet"), other = Make("Pallet2");
        pallet.tag = other.tag = "pallet";
        Collider palletColl = pallet.AddComponent<Collider>(), otherColl = other.AddComponent<Collider>();
        l.CheckCollider.gameObject.SendMessage("OnTriggerEnter", palletColl);
        l.CheckCollider.gameObject.SendMessage("OnTriggerEnter", otherColl);
        GameObject slab = Make("Slab");
        slab.tag = "slab";
        Collider slabColl = slab.AddComponent<Collider>();
        l.LoadArea.gameObject.SendMessage("OnTriggerEnter", slabColl);
        l.LoadArea.gameObject.SendMessage("OnTriggerEnter", slabColl);
        Host.Frame();
        Assert.True(l.CraneTask.gameObject.activeSelf);
        l.CheckCollider.gameObject.SendMessage("OnTriggerExit", palletColl);
        Host.Frame();
        Assert.True(l.CraneTask.gameObject.activeSelf);
        l.CheckCollider.gameObject.SendMessage("OnTriggerExit", otherColl);
        Host.Frame();
        Assert.False(l.CraneTask.gameObject.activeSelf);
        Assert.True(l.DualTask.gameObject.activeSelf);
    }

    /// <summary>
    /// Pause moves the task message under the pause menu at TaskInfoMsgPos, and the car runs again
    /// within 1 s of resume.
    /// </summary>
    [Fact]
    public void PauseStopsTheVehicleAndMovesTheMessageIntoTheMenuAndResumeRestartsIt()
    {
        Drive();
        l.Tap(l.PauseButton);
        Assert.True(l.PauseMenu.gameObject.activeSelf && l.Car.StopOperating);
        Assert.False(l.AICars.activeSelf || l.PauseButton.activeSelf || l.MessageBox.activeSelf);
        Assert.Same(l.PauseMenu.transform, l.CarTask.Message.transform.parent);
        Assert.Equal(l.PauseButt.TaskInfoMsgPos.position, l.CarTask.Message.transform.position);
        l.Tap(l.Resume);
        Assert.False(l.PauseMenu.gameObject.activeSelf);
        Assert.True(l.AICars.activeSelf && l.PauseButton.activeSelf);
        Host.Run(1);
        Assert.False(l.Car.StopOperating);
        l.Tap(l.PauseButton);
        l.Tap(l.Settings);
        Assert.True(l.SettingsMenu.gameObject.activeSelf);
        Assert.False(l.PauseMenu.gameObject.activeSelf);
    }

    /// <summary>
    /// Buttons 0 to 3 store SteerID and leave only their own tick on. Back keeps settings open for
    /// 0.5 s after its sound.
    /// </summary>
    [Fact]
    public void SettingsStoresTheSteerStyleAndTurnsTheTaskControlsOffWhileOpen()
    {
        Drive();
        l.Tap(l.PauseButton);
        l.Tap(l.Settings);
        Assert.False(l.Pedals.activeSelf || l.SteerControls[0].activeSelf);
        Assert.True(l.Ticks[0].activeSelf);
        l.Tap(l.SettingsButtons[2]);
        Assert.Equal(2, PlayerPrefs.GetInt("SteerID"));
        Assert.True(l.Ticks[2].activeSelf && !l.Ticks[0].activeSelf);
        l.Tap(l.SettingsButtons[0]);
        Assert.Equal(0, PlayerPrefs.GetInt("SteerID"));
        Assert.Equal(new[] { true, false, false, false }, System.Array.ConvertAll(l.Ticks[..4], t => t.activeSelf));
        l.Tap(l.SettingsButtons[5]);
        Assert.True(l.SettingsMenu.ButtonSound.isPlaying && l.SettingsMenu.gameObject.activeSelf);
        Host.Run(0.5f);
        Assert.True(l.PauseMenu.gameObject.activeSelf && l.Pedals.activeSelf && l.SteerControls[0].activeSelf);
        Assert.False(l.SettingsMenu.gameObject.activeSelf);
    }

    /// <summary>
    /// SteerID 3 is stored before the menu is enabled, so its tick shows on enable. Button 4
    /// toggles volume between 0 and 1.
    /// </summary>
    [Fact]
    public void SettingsSoundToggleMutesAndUnmutesAndTheStoredSteerIsTicked()
    {
        Drive();
        PlayerPrefs.SetInt("SteerID", 3);
        l.SettingsMenu.gameObject.SetActive(true);
        Assert.True(l.Ticks[3].activeSelf);
        l.Tap(l.SettingsButtons[4]);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(l.Ticks[4].activeSelf);
        l.Tap(l.SettingsButtons[4]);
        Assert.Equal(1, AudioListener.volume);
        Assert.False(l.Ticks[4].activeSelf);
    }

    [Fact]
    public void SwitchCameraSwapsToTheInteriorAndBackAndRemembersIt()
    {
        Drive();
        l.Tap(l.SwitchCamButton);
        Assert.False(l.MainCam.gameObject.activeSelf || l.MeshModel.GetComponent<MeshRenderer>().enabled);
        Assert.True(l.Interior.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Camera"));
        l.Tap(l.SwitchCamButton);
        Assert.True(l.MainCam.gameObject.activeSelf && l.MeshModel.GetComponent<MeshRenderer>().enabled);
        Assert.False(l.Interior.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Camera"));
    }

    /// <summary>
    /// With Camera 1 stored before the first frame, enabling the car task opens the interior at
    /// once.
    /// </summary>
    [Fact]
    public void SwitchCameraRestoresTheStoredInteriorViewWhenTheTaskStarts()
    {
        l = Level.Task();
        PlayerPrefs.SetInt("Camera", 1);
        Host.Frame();
        l.CarTask.gameObject.SetActive(true);
        Assert.True(l.Interior.activeSelf);
        Assert.False(l.MainCam.gameObject.activeSelf);
    }
}
