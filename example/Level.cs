/*
 * Assembles every object of a level under one root that stays inactive until the build ends, then
 * returns a Level whose public fields reach each part, so callers can drive and inspect it. Task()
 * and Free() each load their scene and call BuildCommon for the cameras, vehicle, controls and
 * menus. They then add their own menus, tasks and minimap and activate the root. Make creates and
 * parents every object, and Button places touchable controls through ControlsCam's
 * ScreenToWorldPoint. TouchOn maps a control back with WorldToScreenPoint, so a touch aimed at a
 * control lands on the screen spot it was placed at, and Tap feeds a began and an ended touch over
 * two frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds a level in code as its scene would hold it: objects, components and fields wired as the
/// inspector would, with the on-screen controls placed 5 units in front of ControlsCam so that
/// touches reach them. Task() builds the task level, Free() the free level. The example and the
/// tests both play these levels.
/// </summary>
public class Level
{
    /// <summary>
    /// The example also uses these names as PlayerPrefs key prefixes: task progress is read under
    /// TaskScene, the saved vehicle under TaskScene + "Saved" and TaskScene + "0PosZ", and the free
    /// level's stored place under FreeScene + "PosX", "PosZ" and "RotY".
    /// </summary>
    public const string TaskScene = "TaskLevel", FreeScene = "FreeLevel";

    /// <summary>
    /// Parent of everything built here; BuildCommon creates it inactive and Task() or Free()
    /// activates it as their very last step.
    /// </summary>
    GameObject root;
    /// <summary>
    /// BuildCommon sets this before its first Button call, since Button and TouchOn convert through
    /// it; calling either while it is still null throws a NullReferenceException.
    /// </summary>
    public Camera ControlsCam;
    public MainCamera5 MainCam;
    public GameObject Vehicle, Interior, MeshModel, Pedals, Hud, PauseButton, SwitchCamButton, CamTouchColl;
    public PlayerCar5 Car;
    /// <summary>
    /// Four colliders ordered front-left, front-right, rear-left, rear-right, as the position
    /// formula in BuildCommon lays them out; the tasks and the organizer steer indices 0 and 1.
    /// </summary>
    public WheelCollider[] Wheels;
    public GameObject GasPedal, BrakePedal, ReversePedal;
    /// <summary>
    /// Four entries in the order steering wheel, steer buttons, joystick, tilt; the task level
    /// hands only the first three to its tasks, while the free level's organizer gets all four.
    /// </summary>
    public GameObject[] SteerControls;
    public SteerWheel5 SteerWheel;
    public SteerButtons5 SteerButtons;
    public Joystick5 Joystick;
    public TiltControl5 Tilt;
    public PauseMenuButton5 PauseButt;
    public PauseMenu5 PauseMenu;
    public GameObject Resume, Settings, AICars;
    public SettingsMenu5 SettingsMenu;
    /// <summary>
    /// SettingsButtons has six entries and Ticks five, so the close button at index 5 has no tick
    /// mark.
    /// </summary>
    public GameObject[] SettingsButtons, Ticks;
    public GameObject MessageBox, ScreenFade, LevelComplete;

    // The task level.
    public StartMenu5 StartMenu;
    public GameObject PlayButton, NextTaskButt, SwitchMachButt;
    public MiniMap5 MiniMap;
    /// <summary>
    /// Saves only the Vehicle, the single entry of its ObjectsToSave list.
    /// </summary>
    public SaveLoadJava5 SaveLoad;
    public CarTask5 CarTask;
    public TaskCompVeichle5 Destination;
    public CraneTask5 CraneTask;
    public DualMachTask5 DualTask;
    public Crane5 Crane;
    /// <summary>
    /// Six buttons in the order BaseLeft, BaseRight, ArmUp, ArmDown, BarsOut, BarsIn, matching
    /// Crane5.ButtonColls index for index.
    /// </summary>
    public GameObject[] CraneButtons;
    public CraneSingle5 Ramp;
    public GameObject RampUp, RampDown;
    public TaskCompSlabs5 LoadArea;
    public LoaderCheckCollider5 CheckCollider;
    /// <summary>
    /// LiftSlots is the counter that Slot reports to, and Slot needs one collision.
    /// </summary>
    public TaskCompObjects5 LiftSlots;
    public JobCompObjects5 Slot;

    // The free level.
    public TutorialMenu5 Tutorial;
    public GameObject NextScreenButt, ModeButton;
    public TaskOrganizerFreeMode5 Organizer;
    public PosCheck_ModeMenuTrig5 PosCheck;
    public MiniMapFreeMode5 FreeMiniMap;
    /// <summary>
    /// The trigger object the car meets in free driving, named "2" and tagged "modetrigger".
    /// </summary>
    public GameObject ModeTrigger;

    /// <summary>The task level: start menu, then a car task, a crane task on the crane truck and a dual-machine task.</summary>
    public static Level Task()
    {
        // The scene is loaded before anything is built; the example later prints
        // SceneManager.GetActiveScene().name to show which level runs.
        SceneManager.LoadScene(TaskScene);
        var l = new Level();
        l.BuildCommon();
        GameObject menu = Make("StartMenu", l.root.transform);
        l.StartMenu = menu.AddComponent<StartMenu5>();
        // Play sits at screen (640, 200), 1.5 units square; its Animation and AudioSource are
        // added here so that StartMenu5 can hold them.
        l.PlayButton = l.Button("PlayButton", menu.transform, 640, 200, 1.5f);
        l.StartMenu.MainCamScript = l.MainCam;
        l.StartMenu.ThisGameObject = menu;
        l.StartMenu.PlayButtonColl = l.PlayButton.GetComponent<Collider>();
        l.StartMenu.PlayButtonAnimation = l.PlayButton.AddComponent<Animation>();
        l.StartMenu.PlayButtonSound = l.PlayButton.AddComponent<AudioSource>();
        l.StartMenu.ControlsCam = l.ControlsCam;

        // Both task buttons start hidden on the HUD at screen height 600, Next at x 640 and Switch
        // at x 800; the tasks receive the buttons and their colliders.
        l.NextTaskButt = l.Button("NextTaskButton", l.Hud.transform, 640, 600, 1, false);
        l.SwitchMachButt = l.Button("SwitchMachineButton", l.Hud.transform, 800, 600, 1, false);
        // Has to come before the TargetIcon calls below, which hand the MiniMap built here to each
        // icon.
        l.BuildMiniMap();
        l.SaveLoad = Make("SaveLoad", l.root.transform).AddComponent<SaveLoadJava5>();
        // The vehicle is entry 0, and the example reads its saved z under TaskScene + "0PosZ".
        l.SaveLoad.ObjectsToSave = new[] { l.Vehicle };

        // The crane on the crane truck: the base sits two levels below the truck's PlayerCar5.
        GameObject mount = Make("CraneMount", l.Vehicle.transform, new Vector3(0, 1, -1));
        GameObject craneBase = Make("CraneBase", mount.transform);
        GameObject holder = Make("CraneArmHolder", craneBase.transform, new Vector3(0, 0.5f, 0));
        GameObject bars = Make("ArmBars", holder.transform);
        l.Crane = craneBase.AddComponent<Crane5>();
        l.Crane.ControlsCam = l.ControlsCam;
        l.Crane.CraneBase = craneBase.transform;
        l.Crane.CraneArmHolder = holder.transform;
        // Both arm bars start 0.05 behind their parent along z; the crane task and the
        // dual-machine task get this same ArmBars array, so all three scripts move the same
        // transforms.
        l.Crane.ArmBars = new[] { Make("ArmBar1", bars.transform, new Vector3(0, 0, -0.05f)).transform, Make("ArmBar2", bars.transform, new Vector3(0, 0, -0.05f)).transform };
        l.Crane.MovementSound = craneBase.AddComponent<AudioSource>();
        // Crane and ramp controls start hidden; both crane-using tasks receive craneControls as
        // the object holding the crane buttons.
        GameObject craneControls = Make("CraneControls", l.Hud.transform, default, false);
        l.CraneButtons = new GameObject[6];
        string[] craneButtonNames = { "BaseLeft", "BaseRight", "ArmUp", "ArmDown", "BarsOut", "BarsIn" };
        // Buttons step 100 pixels right from x 700, so BaseLeft sits at 700 and BarsIn at 1200,
        // all at screen height 250.
        for (int i = 0; i < 6; i++)
            l.CraneButtons[i] = l.Button(craneButtonNames[i], craneControls.transform, 700 + 100 * i, 250, 1);
        // ConvertAll keeps the order, so ButtonColls[i] is the collider of CraneButtons[i].
        l.Crane.ButtonColls = System.Array.ConvertAll(l.CraneButtons, b => b.GetComponent<Collider>());

        // The truck's rear ramp, worked by its own two buttons.
        GameObject ramp = Make("Ramp", l.Vehicle.transform, new Vector3(0, 0, -2));
        GameObject rampControls = Make("RampControls", l.Hud.transform, default, false);
        l.Ramp = ramp.AddComponent<CraneSingle5>();
        l.RampUp = l.Button("RampUp", rampControls.transform, 700, 400, 1);
        l.RampDown = l.Button("RampDown", rampControls.transform, 800, 400, 1);
        l.Ramp.ControlsCam = l.ControlsCam;
        l.Ramp.MovingPart = ramp.transform;
        l.Ramp.UpButtColl = l.RampUp.GetComponent<Collider>();
        l.Ramp.DownButtColl = l.RampDown.GetComponent<Collider>();
        // MinRot -30 and MaxRot 0 bound the ramp's rotation; the part that turns is the ramp's own
        // transform.
        l.Ramp.MinRot = -30;
        l.Ramp.MaxRot = 0;
        l.Ramp.MovementSound = ramp.AddComponent<AudioSource>();

        // The three task points start hidden; StartMenu5 gets the first as TaskToOpen, and each
        // task names the next through NextTaskPoint, from 1 to 2 to 3.
        GameObject point1 = Make("TaskPoint1", l.root.transform, default, false);
        GameObject point2 = Make("TaskPoint2", l.root.transform, default, false);
        GameObject point3 = Make("TaskPoint3", l.root.transform, default, false);
        l.StartMenu.TaskToOpen = point1;

        // Task 1: drive to the destination trigger.
        l.CarTask = point1.AddComponent<CarTask5>();
        // The destination lies 40 units along z from point1, with a 6 by 3 by 6 trigger box.
        GameObject destination = Make("TaskComVehicle", point1.transform, new Vector3(0, 0, 40));
        destination.AddComponent<Collider>().size = new Vector3(6, 3, 6);
        l.Destination = destination.AddComponent<TaskCompVeichle5>();
        l.Destination.CarTaskScript = l.CarTask;
        CarTask5 c = l.CarTask;
        c.ThisTaskPoint = point1;
        c.MiniMap = l.MiniMap.gameObject;
        c.MiniMapScript = l.MiniMap;
        c.LevelCompleteMenu = l.LevelComplete;
        c.PedalsObject = l.Pedals;
        // Only the wheel, buttons and joystick are handed over; tilt is left out of the task
        // level's steer controls.
        c.SteerControls = new[] { l.SteerControls[0], l.SteerControls[1], l.SteerControls[2] };
        c.MainCamScript = l.MainCam;
        c.ControlsCam = l.ControlsCam;
        c.NextTaskButt = l.NextTaskButt;
        c.NextTaskButtColl = l.NextTaskButt.GetComponent<Collider>();
        c.MessageBox = l.MessageBox;
        c.PauseButton = l.PauseButton;
        c.SettingMenuScript = l.SettingsMenu;
        c.PauseButtScript = l.PauseButt;
        c.ObjectsSaveLoad = l.SaveLoad;
        c.TaskCompScript = l.Destination;
        c.CamScreenFade = l.ScreenFade;
        c.Message = l.Message("Message1");
        c.TaskID = 1;
        c.NextTaskPoint = point2;
        // The front wheels, indices 0 and 1, are the ones this task steers; task 3 reuses this
        // same array.
        c.WheelsForSteer = new[] { l.Wheels[0], l.Wheels[1] };
        c.PlayerCarScript = l.Car;
        // The player icon and the icon parent start hidden under the vehicle, while the icon child
        // is placed under the root rather than the vehicle.
        c.PlayerIcon = Make("PlayerIcon", l.Vehicle.transform, default, false);
        c.MiniMapInCarIconParent = Make("IconParent", l.Vehicle.transform, default, false).transform;
        c.MiniMapInCarIconChild = Make("IconChild", l.root.transform, default, false).transform;
        // The icon is moved to the destination's world position, so the minimap target marks the
        // spot the car must reach.
        c.MiniMapTargetIcon = l.TargetIcon("TargetIcon1", point1.transform, destination.transform.position);
        c.CameraTarget = l.Vehicle.transform;
        c.CameraDistance = 6;

        // Task 2: load two slabs with the truck's crane; the load area ends it.
        l.CraneTask = point2.AddComponent<CraneTask5>();
        CraneTask5 t = l.CraneTask;
        t.LevelCompleteMenu = l.LevelComplete;
        t.ThisTaskPoint = point2;
        t.MainCamScript = l.MainCam;
        t.MessageBox = l.MessageBox;
        t.SettingMenuScript = l.SettingsMenu;
        t.PauseButtScript = l.PauseButt;
        t.ObjectsSaveLoad = l.SaveLoad;
        t.PauseButton = l.PauseButton;
        t.CamScreenFade = l.ScreenFade;
        t.NextTaskPoint = point3;
        t.Message = l.Message("Message2");
        t.TaskID = 2;
        // The camera follows the crane base but gets the car's rigidbody as its target body.
        t.CameraTarget = craneBase.transform;
        t.CameraTargetRB = l.Car.ThisRigidBody;
        t.CameraDistance = 8;
        t.AllControlsObject = craneControls;
        t.SingleCraneScript = l.Ramp;
        t.MultipleCraneScript = l.Crane;
        // Hidden along with its task point, 5 across and 40 ahead of point2, with a 3 by 2 by 3
        // box that counts colliders tagged "slab" up to NeedCollisions, 2.
        GameObject loadArea = Make("LoadArea", point2.transform, new Vector3(5, 0, 40), false);
        loadArea.AddComponent<Collider>().size = new Vector3(3, 2, 3);
        l.LoadArea = loadArea.AddComponent<TaskCompSlabs5>();
        l.LoadArea.ConnectedTask = point2;
        l.LoadArea.TagToCheck = "slab";
        l.LoadArea.NeedCollisions = 2;
        // The check collider sits 2 units along x from the load area, watches for "pallet" and
        // reports to the load area's TaskCompSlabs5.
        GameObject check = Make("CheckCollider", loadArea.transform, new Vector3(2, 0, 0));
        check.AddComponent<Collider>();
        l.CheckCollider = check.AddComponent<LoaderCheckCollider5>();
        l.CheckCollider.TaskCompSlabScript = l.LoadArea;
        l.CheckCollider.TagToCheck = "pallet";
        t.OnBoardTaskCompObj = loadArea;
        t.IsThisCraneTruck = true;
        t.CraneBase = craneBase.transform;
        t.CraneArmHolder = holder.transform;
        t.ArmBars = l.Crane.ArmBars;

        // Task 3, the last: drive and work the crane in turn, then tap done.
        l.DualTask = point3.AddComponent<DualMachTask5>();
        // Task 3 reuses task 1's steer controls, next-button collider, map icons and steered
        // wheels, so the same objects serve both tasks.
        DualMachTask5 d = l.DualTask;
        d.LevelCompleteMenu = l.LevelComplete;
        d.ThisTaskPoint = point3;
        d.MainCamScript = l.MainCam;
        d.MiniMap = l.MiniMap.gameObject;
        d.MiniMapScript = l.MiniMap;
        d.PedalsObject = l.Pedals;
        d.SteerControls = c.SteerControls;
        d.MessageBox = l.MessageBox;
        d.PauseButton = l.PauseButton;
        d.ControlsCam = l.ControlsCam;
        d.NextTaskButt = l.NextTaskButt;
        d.SwitchMachButt = l.SwitchMachButt;
        d.NextTaskButtColl = c.NextTaskButtColl;
        d.SwitchMachButtColl = l.SwitchMachButt.GetComponent<Collider>();
        d.SettingMenuScript = l.SettingsMenu;
        d.PauseButtScript = l.PauseButt;
        d.ObjectsSaveLoad = l.SaveLoad;
        d.CamScreenFade = l.ScreenFade;
        d.CraneBase = craneBase.transform;
        d.CraneArmHolder = holder.transform;
        d.ArmBars = l.Crane.ArmBars;
        d.IsThisCraneTruck = true;
        d.Message = l.Message("Message3");
        d.TaskID = 3;
        // LastTask marks the end of the chain, and this task gets no NextTaskPoint.
        d.LastTask = true;
        d.PauseMenuScript = l.PauseMenu;
        d.CameraTargetCar = l.Vehicle.transform;
        d.CameraDistanceCar = 6;
        d.PlayerIcon = c.PlayerIcon;
        d.MiniMapInCarIconParent = c.MiniMapInCarIconParent;
        d.MiniMapInCarIconChild = c.MiniMapInCarIconChild;
        // The world point (-20, 0, 60) equals Slot1's place below, because point3, its LiftSlots
        // child and the root all sit at the origin; moving either one means moving the other too.
        d.MiniMapTargetIcon = l.TargetIcon("TargetIcon3", point3.transform, new Vector3(-20, 0, 60));
        d.PlayerCarScript = l.Car;
        d.PlayerCarRB = l.Car.ThisRigidBody;
        d.WheelsForSteer = c.WheelsForSteer;
        d.MultipleCraneScript = l.Crane;
        d.SingleCraneScript = l.Ramp;
        d.CraneControlsObject = craneControls;
        d.CameraTargetCrane = craneBase.transform;
        d.CameraTargetCraneRB = l.Car.ThisRigidBody;
        d.CameraDistanceCrane = 8;
        // Hidden at first, like its task point.
        GameObject slots = Make("LiftSlots", point3.transform, default, false);
        l.LiftSlots = slots.AddComponent<TaskCompObjects5>();
        l.LiftSlots.GuideMarkBoxes = new[] { Make("GuideMark1", slots.transform) };
        l.LiftSlots.NextTaskButt = l.NextTaskButt;
        GameObject slot = Make("Slot1", slots.transform, new Vector3(-20, 0, 60));
        slot.AddComponent<Collider>().size = new Vector3(3, 3, 3);
        l.Slot = slot.AddComponent<JobCompObjects5>();
        // TotalObjectsCount names the LiftSlots counter that the slot reports to, and one
        // collision completes the slot.
        l.Slot.TotalObjectsCount = l.LiftSlots;
        l.Slot.ThisObject = slot;
        l.Slot.MessageBox = l.MessageBox;
        l.Slot.Message = l.Message("SlotMessage");
        l.Slot.NeedCollisions = 1;
        d.OnBoardTaskCompObj = slots;

        // Activated only now, after every reference above has been set.
        l.root.SetActive(true);
        return l;
    }

    /// <summary>The free level: tutorial, free driving, and mode triggers that load a mode's scene.</summary>
    public static Level Free()
    {
        // Lists the scenes the host may load: the free scene and the two mode scenes a mode
        // trigger can lead to.
        Host.BuildScenes = new[] { FreeScene, "CarMode", "CraneMode" };
        SceneManager.LoadScene(FreeScene);
        var l = new Level();
        l.BuildCommon();
        // Free mode is flagged on the camera, pause button and settings menu, and the camera
        // target is set here, because this level has no start menu or task to set it.
        l.MainCam.FreeMode = true;
        l.MainCam.target = l.Vehicle.transform;
        l.MainCam.targetRB = l.Car.ThisRigidBody;
        l.PauseButt.FreeMode = true;
        l.SettingsMenu.FreeMode = true;

        GameObject organizer = Make("TaskOrganizer", l.root.transform);
        l.Organizer = organizer.AddComponent<TaskOrganizerFreeMode5>();
        l.SettingsMenu.TaskOrganizerFreeModeScript = l.Organizer;
        // Starts hidden at (640, 500); PosCheck_ModeMenuTrig5 holds both the button and its
        // renderer.
        l.ModeButton = l.Button("ModeButton", l.Hud.transform, 640, 500, 1.5f, false);
        // The check is placed on the Vehicle itself, so trigger messages sent to the Vehicle reach
        // it.
        l.PosCheck = l.Vehicle.AddComponent<PosCheck_ModeMenuTrig5>();
        l.PosCheck.AllPosCheckTriggers = Make("AllPosCheckTriggers", l.Vehicle.transform);
        l.PosCheck.PlayerCar = l.Vehicle.transform;
        l.PosCheck.ModeMenuButt = l.ModeButton;
        l.PosCheck.ModeMenuButtRend = l.ModeButton.GetComponent<Renderer>();
        // The example prints which of these three textures the renderer shows after the car enters
        // the trigger.
        l.PosCheck.ButtonTextures = new[] { new Texture { name = "NoMode" }, new Texture { name = "CarModeTexture" }, new Texture { name = "CraneModeTexture" } };
        // Placed at (30, 0, 30) with a 4 by 2 by 4 box; the example later puts the car at (28, 0,
        // 29), next to this point.
        l.ModeTrigger = Make("2", l.root.transform, new Vector3(30, 0, 30));
        l.ModeTrigger.tag = "modetrigger";
        l.ModeTrigger.AddComponent<Collider>().size = new Vector3(4, 2, 4);

        TaskOrganizerFreeMode5 o = l.Organizer;
        o.ControlsCam = l.ControlsCam;
        o.PlayerCarScript = l.Car;
        o.PauseButton = l.PauseButton;
        o.PauseButtScript = l.PauseButt;
        o.PedalsObject = l.Pedals;
        // All four steer controls, tilt included, unlike the task level.
        o.SteerControls = l.SteerControls;
        o.WheelsForSteer = new[] { l.Wheels[0], l.Wheels[1] };
        o.PosCheckScript = l.PosCheck;
        o.ModeMenuButtColl = l.ModeButton.GetComponent<Collider>();

        GameObject tutorial = Make("Tutorial", l.root.transform);
        l.Tutorial = tutorial.AddComponent<TutorialMenu5>();
        l.NextScreenButt = l.Button("NextScreenButton", tutorial.transform, 640, 150, 1);
        l.Tutorial.ControlsCam = l.ControlsCam;
        l.Tutorial.TaskOrganizerScript = l.Organizer;
        // Four screens, and only Screen0 starts active.
        l.Tutorial.AllScreens = new GameObject[4];
        for (int i = 0; i < 4; i++)
            l.Tutorial.AllScreens[i] = Make("Screen" + i, tutorial.transform, default, i == 0);
        l.Tutorial.NextScreenButt = l.NextScreenButt;
        l.Tutorial.NextScreenButtColl = l.NextScreenButt.GetComponent<Collider>();
        l.Tutorial.NextScreenButtAnim = l.NextScreenButt.AddComponent<Animation>();
        l.Tutorial.ButtonSound = l.NextScreenButt.AddComponent<AudioSource>();

        // The free minimap follows the car and points at the mode trigger.
        GameObject map = Make("MiniMapFreeMode", l.root.transform);
        // Built through MiniMapParts like the task minimap, but active from the start, following
        // PlayerCar, with its icon parent and child made active under the vehicle.
        l.FreeMiniMap = map.AddComponent<MiniMapFreeMode5>();
        MiniMapFreeMode5 m = l.FreeMiniMap;
        l.MiniMapParts(out m.minicam, out m.minicamcollobj, out m.minicammask, out m.minicamoutline, out m.minicamborderline, out m.closebuttonGO, map.transform);
        m.controlscam = l.ControlsCam;
        m.maincamscript = l.MainCam;
        m.PlayerCar = l.Vehicle.transform;
        m.minicamT = m.minicam.transform;
        m.minicamcollobjcoll = m.minicamcollobj.GetComponent<Collider>();
        m.minicamcollobjT = m.minicamcollobj.transform;
        m.closebuttonT = m.closebuttonGO.transform;
        m.closebuttoncoll = m.closebuttonGO.GetComponent<Collider>();
        m.InCarIconParents = new[] { Make("IconParent", l.Vehicle.transform).transform };
        m.InCarIconChilds = new[] { Make("IconChild", m.InCarIconParents[0]).transform };
        // The mode icon is a child of the trigger, so it sits at the trigger's place; it is the
        // only target icon this minimap has.
        GameObject target = Make("ModeIcon", l.ModeTrigger.transform);
        target.AddComponent<MiniMapTargetFreeMode5>().MiniMapScript = m;
        m.TargetIconsT = new[] { target.transform };

        l.root.SetActive(true);
        return l;
    }

    /// <summary>What both levels hold: cameras, the vehicle, its controls, the pause and settings menus.</summary>
    void BuildCommon()
    {
        root = new GameObject("Scene");
        // Unity runs a component's Awake and OnEnable only once its object is active in the
        // hierarchy, so none of the scripts added under this root start before Task() or Free()
        // has wired them.
        root.SetActive(false);
        // ControlsCam sits 500 units up, away from the world, and every Button is placed 5 units
        // in front of it.
        GameObject controlsCam = Make("ControlsCam", root.transform, new Vector3(0, 500, 0));
        ControlsCam = controlsCam.AddComponent<Camera>();
        GameObject mainCam = Make("MainCamera", root.transform, new Vector3(0, 3, -6));
        mainCam.AddComponent<Camera>();
        // The main camera object carries both a Camera and the MainCamera5 script.
        MainCam = mainCam.AddComponent<MainCamera5>();
        MainCam.ControlsCam = ControlsCam;
        MainCam.maincamT = mainCam.transform;

        // The vehicle: body, interior, mesh and four wheels; the front two carry the steer tags.
        Vehicle = Make("Truck", root.transform);
        Vehicle.tag = "veichle";
        Vehicle.AddComponent<Collider>().size = new Vector3(2, 2, 4);
        Rigidbody body = Vehicle.AddComponent<Rigidbody>();
        // The interior starts hidden, with four empty children.
        Interior = Make("Interior", Vehicle.transform, new Vector3(0, 1, 0.5f), false);
        Interior.AddComponent<Interior5>();
        foreach (string part in new[] { "InCarCamera", "SteerWheel", "SpeedNeedle", "RevNeedle" })
            Make(part, Interior.transform);
        MeshModel = Make("MeshModel", Vehicle.transform);
        MeshModel.AddComponent<MeshRenderer>();
        Wheels = new WheelCollider[4];
        Transform[] visualWheels = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // Even i goes left (x -1) and odd i right, while i 0 and 1 go front (z 1.5) and 2 and
            // 3 back; wheel 1, for instance, gets (1, -0.5, 1.5), front right. The visual wheels
            // stay at the vehicle's origin.
            Vector3 at = new Vector3(i % 2 == 0 ? -1 : 1, -0.5f, i < 2 ? 1.5f : -1.5f);
            Wheels[i] = Make("WheelCollider" + i, Vehicle.transform, at).AddComponent<WheelCollider>();
            visualWheels[i] = Make("Wheel" + i, Vehicle.transform).transform;
        }
        Wheels[0].gameObject.tag = "30";
        Wheels[1].gameObject.tag = "1";
        Car = Vehicle.AddComponent<PlayerCar5>();
        Car.ThisRigidBody = body;
        Car.ControlsCam = ControlsCam;
        Car.MainCamScript = MainCam;
        Car.smoke = Make("Smoke", Vehicle.transform).AddComponent<ParticleSystem>();
        Car.ColliderWheels = Wheels;
        Car.VisualWheels = visualWheels;
        Car.GearRatio = new[] { 4f, 3f, 2f, 1f };
        Car.VeichleSound = Vehicle.AddComponent<AudioSource>();
        // Only the engine loop and the collision source are given clips; the start and reverse
        // sources get none here.
        Car.VeichleSoundClip = new AudioClip { name = "Engine" };
        Car.EngineStartSound = Vehicle.AddComponent<AudioSource>();
        Car.ReverseSound = Vehicle.AddComponent<AudioSource>();
        Car.CollisionSound = Vehicle.AddComponent<AudioSource>();
        Car.CollisionSound.clip = new AudioClip { name = "Crash" };

        // The controls: the pedals, then the steering wheel, the steer buttons, the joystick and
        // tilt, so that tilt is the pedals' parent's fifth child.
        Transform controls = Make("Controls", root.transform).transform;
        // The pedals start hidden and run right to left: gas at x 1180, brake at 1060, reverse at
        // 940, all at screen height 100.
        Pedals = Make("Pedals", controls, default, false);
        GasPedal = Button("GasPedal", Pedals.transform, 1180, 100, 1.2f);
        BrakePedal = Button("BrakePedal", Pedals.transform, 1060, 100, 1.2f);
        ReversePedal = Button("ReversePedal", Pedals.transform, 940, 100, 1.2f);
        GameObject brakeLight = Make("BrakeLight", Vehicle.transform, default, false);
        GameObject reverseLight = Make("ReverseLight", Vehicle.transform, default, false);
        // The arrays below are parallel and indexed like Pedals: 0 gas, 1 brake, 2 reverse. The
        // brake has torque 3000 and switches the brake light, reverse switches the reverse light
        // and plays the reverse sound, and only gas throws smoke. Keep every array three long and
        // in this order.
        Car.Pedals = new[] { GasPedal.transform, BrakePedal.transform, ReversePedal.transform };
        Car.PedalsColl = new[] { GasPedal.GetComponent<Collider>(), BrakePedal.GetComponent<Collider>(), ReversePedal.GetComponent<Collider>() };
        // Every pedal starts with finger id -1.
        Car.FingerIds = new[] { -1, -1, -1 };
        Car.MoveTheCar = new[] { -1, 0, 1 };
        Car.BrakeTorque = new[] { 0, 3000, 0 };
        Car.Lights = new[] { brakeLight, brakeLight, reverseLight };
        Car.SwitchLights = new[] { false, true, true };
        Car.ThroghSmoke = new[] { true, false, false };
        Car.PlayRevSound = new[] { false, false, true };

        // A hidden 2.5-unit control at (160, 160); SteerWheel5 gets its image child as SteerWheel
        // and the parent's collider as SteerWheelColl.
        GameObject wheelControl = Button("SteerWheelControl", controls, 160, 160, 2.5f, false);
        SteerWheel = wheelControl.AddComponent<SteerWheel5>();
        SteerWheel.SteerWheel = Make("WheelImage", wheelControl.transform).transform;
        SteerWheel.SteerWheelColl = wheelControl.GetComponent<Collider>();
        SteerWheel.ControlsCam = ControlsCam;
        SteerWheel.maincamscript = MainCam;

        GameObject buttons = Make("SteerButtons", controls, default, false);
        SteerButtons = buttons.AddComponent<SteerButtons5>();
        GameObject left = Button("LeftButton", buttons.transform, 100, 100, 1.2f), right = Button("RightButton", buttons.transform, 260, 100, 1.2f);
        SteerButtons.leftbutton = left.transform;
        SteerButtons.leftbuttoncoll = left.GetComponent<Collider>();
        SteerButtons.rightbutton = right.transform;
        SteerButtons.rightbuttoncoll = right.GetComponent<Collider>();
        SteerButtons.nextcam = ControlsCam;
        SteerButtons.camerascript = MainCam;

        GameObject joystick = Make("Joystick", controls, default, false);
        GameObject bar = Make("Bar", joystick.transform);
        // The bar is placed through ControlsCam directly rather than through Button, so it gets a
        // 3 by 0.5 renderer and no collider; the thumb child carries the 0.8-unit collider.
        bar.transform.position = ControlsCam.ScreenToWorldPoint(new Vector3(180, 100, 5));
        bar.AddComponent<MeshRenderer>().size = new Vector3(3, 0.5f, 1);
        bar.AddComponent<SetThumbPos5>();
        GameObject thumb = Make("Thumb", bar.transform);
        thumb.AddComponent<Collider>().size = new Vector3(0.8f, 0.8f, 1);
        Joystick = joystick.AddComponent<Joystick5>();
        Joystick.thumb = thumb.transform;
        Joystick.thumbcoll = thumb.GetComponent<Collider>();
        Joystick.bar = bar.transform;
        Joystick.barRenderer = bar.GetComponent<Renderer>();
        Joystick.cam = ControlsCam;
        Joystick.camerascript = MainCam;

        GameObject tilt = Make("Tilt", controls, default, false);
        Tilt = tilt.AddComponent<TiltControl5>();
        // Kept in creation order; the example reads SteerControls[1] as the steer buttons after it
        // picks settings button 1.
        SteerControls = new[] { wheelControl, buttons, joystick, tilt };

        // The HUD: the pause button's parent holds the interior-camera collider first and the
        // switch-camera button second.
        Hud = Make("HUD", root.transform);
        // The camera-touch collider is a 2.5-unit square at (400, 360) and stays active, while the
        // switch-camera and pause buttons at the top left start hidden.
        CamTouchColl = Button("CamTouchCollider", Hud.transform, 400, 360, 2.5f);
        SwitchCamButton = Button("SwitchCamButton", Hud.transform, 180, 660, 1, false);
        SwitchCamButton.AddComponent<SwitchCamButton5>();
        PauseButton = Button("PauseButton", Hud.transform, 60, 660, 1, false);
        PauseButt = PauseButton.AddComponent<PauseMenuButton5>();
        // An empty holder that both the pause button and the pause menu receive.
        AICars = Make("AICars", root.transform);
        // The message box, screen fade and level-complete menu start hidden; each task's message
        // is later made beside MessageBox under the HUD.
        MessageBox = Make("MessageBox", Hud.transform, default, false);
        ScreenFade = Make("ScreenFade", Hud.transform, default, false);
        ScreenFade.AddComponent<MeshRenderer>();
        ScreenFade.AddComponent<CamScreenFade>();
        LevelComplete = Make("LevelCompleteMenu", Hud.transform, default, false);

        // Hidden at first, with Resume at (640, 420) and Settings at (640, 300).
        GameObject pauseMenu = Make("PauseMenu", Hud.transform, default, false);
        PauseMenu = pauseMenu.AddComponent<PauseMenu5>();
        Resume = Button("ResumeButton", pauseMenu.transform, 640, 420, 1);
        Settings = Button("SettingsButton", pauseMenu.transform, 640, 300, 1);
        PauseMenu.ControlsCam = ControlsCam;
        PauseMenu.ThisMenu = pauseMenu;
        PauseMenu.ResumeButtColl = Resume.GetComponent<Collider>();
        PauseMenu.SettingsButtColl = Settings.GetComponent<Collider>();
        PauseMenu.PauseButton = PauseButton;
        PauseMenu.AICars = AICars;
        PauseMenu.ButtonSound = pauseMenu.AddComponent<AudioSource>();
        // The pause button and the pause menu each hold the other's object, along with the same
        // AICars holder.
        PauseButt.PauseMenu = pauseMenu;
        PauseButt.TaskInfoMsgBox = MessageBox;
        // The task-info spot sits 2 up and 5 forward inside the pause menu.
        PauseButt.TaskInfoMsgPos = Make("TaskInfoMsgPos", pauseMenu.transform, new Vector3(0, 2, 5)).transform;
        PauseButt.AICars = AICars;
        PauseButt.ThisObject = PauseButton;
        PauseButt.ThisCollider = PauseButton.GetComponent<Collider>();
        PauseButt.controlscam = ControlsCam;
        PauseButt.MainCamScript = MainCam;

        // The settings menu: four steer styles, the sound toggle and close, each with its place.
        GameObject settings = Make("SettingsMenu", Hud.transform, default, false);
        SettingsMenu = settings.AddComponent<SettingsMenu5>();
        PauseMenu.SettingsMenu = settings;
        SettingsButtons = new GameObject[6];
        Ticks = new GameObject[5];
        for (int i = 0; i < 6; i++)
        {
            // For i below 4, x is 400 + 120i at height 680, so the steer styles sit at 400, 520,
            // 640 and 760. Button 4 sits at (640, 330) and button 5, the close button, at (900,
            // 600). All are 0.8 units.
            SettingsButtons[i] = Button("SettingsButton" + i, settings.transform, i < 4 ? 400 + 120 * i : i == 4 ? 640 : 900, i < 4 ? 680 : i == 4 ? 330 : 600, 0.8f);
            // Only the first five buttons get a hidden tick child.
            if (i < 5)
                Ticks[i] = Make("Tick" + i, SettingsButtons[i].transform, default, false);
        }
        SettingsMenu.MainCamScript = MainCam;
        SettingsMenu.ThisMenu = settings;
        SettingsMenu.PauseMenu = pauseMenu;
        // ConvertAll keeps the order, so collider 5 belongs to the close button, whose Animation
        // becomes CloseButtAnimation.
        SettingsMenu.AllColliders = System.Array.ConvertAll(SettingsButtons, b => b.GetComponent<Collider>());
        SettingsMenu.AllTickMarks = Ticks;
        SettingsMenu.CloseButtAnimation = SettingsButtons[5].AddComponent<Animation>();
        SettingsMenu.ButtonSound = settings.AddComponent<AudioSource>();
        SettingsMenu.ControlsCam = ControlsCam;
    }

    /// <summary>
    /// The task level's minimap, hidden at first, is built from MiniMapParts, and its transforms
    /// and colliders are cached into MiniMap5's fields; TargetIcon relies on the MiniMap set here.
    /// </summary>
    void BuildMiniMap()
    {
        GameObject map = Make("MiniMap", root.transform, default, false);
        MiniMap = map.AddComponent<MiniMap5>();
        MiniMap5 m = MiniMap;
        MiniMapParts(out m.minicam, out m.minicamcollobj, out m.minicammask, out m.minicamoutline, out m.minicamborderline, out m.closebuttonGO, map.transform);
        m.controlscam = ControlsCam;
        m.maincamscript = MainCam;
        m.minicamT = m.minicam.transform;
        m.minicamcollobjcoll = m.minicamcollobj.GetComponent<Collider>();
        m.minicamcollobjT = m.minicamcollobj.transform;
        m.closebuttonT = m.closebuttonGO.transform;
        m.closebuttoncoll = m.closebuttonGO.GetComponent<Collider>();
    }

    /// <summary>
    /// Creates the six parts both minimaps share and hands them back through out parameters, so
    /// callers write them straight into script fields. The camera sits 100 above the map's origin,
    /// turned 90 on x to look down, with orthographic size 30. The map collider is at screen (1147,
    /// 593), and the close button at (1184, 648) starts hidden, as does the border.
    /// </summary>
    void MiniMapParts(out Camera minicam, out GameObject collobj, out GameObject mask, out GameObject outline, out GameObject border, out GameObject close, Transform map)
    {
        minicam = Make("MiniCam", map, new Vector3(0, 100, 0)).AddComponent<Camera>();
        minicam.transform.eulerAngles = new Vector3(90, 0, 0);
        minicam.orthographicSize = 30;
        collobj = Button("MiniMapCollider", map, 1147, 593, 2.5f);
        mask = Make("MiniMapMask", map);
        outline = Make("MiniMapOutline", map);
        border = Make("MiniMapBorder", map, default, false);
        close = Button("MiniMapClose", map, 1184, 648, 0.8f, false);
    }

    /// <summary>
    /// Parents the icon first and then sets its world position, so the parent's offset does not
    /// move it; it needs MiniMap, which only the task level builds.
    /// </summary>
    Transform TargetIcon(string name, Transform parent, Vector3 at)
    {
        GameObject icon = Make(name, parent);
        icon.transform.position = at;
        icon.AddComponent<MiniMapTarget5>().MiniMapScript = MiniMap;
        return icon.transform;
    }

    /// <summary>
    /// Task messages go under MessageBox's parent, the HUD, 4 up and 5 forward, and start hidden.
    /// </summary>
    GameObject Message(string name) => Make(name, MessageBox.transform.parent, new Vector3(0, 4, 5), false);

    /// <summary>
    /// Parents first, then sets the local position and the active flag. An object made inactive
    /// stays hidden even after the root turns on. A null parent leaves the object at the scene
    /// root, as with the example's slabs, pallet and container.
    /// </summary>
    public static GameObject Make(string name, Transform parent, Vector3 localPosition = default, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        go.SetActive(active);
        return go;
    }

    /// <summary>An on-screen control at that screen spot, 5 units in front of ControlsCam, with a collider and a renderer.</summary>
    public GameObject Button(string name, Transform parent, float x, float y, float size, bool active = true)
    {
        GameObject go = Make(name, parent, default, active);
        go.transform.position = ControlsCam.ScreenToWorldPoint(new Vector3(x, y, 5));
        go.AddComponent<Collider>().size = new Vector3(size, size, 1);
        go.AddComponent<MeshRenderer>().size = new Vector3(size, size, 1);
        return go;
    }

    /// <summary>A touch at the screen spot of a control, or of any object in front of ControlsCam.</summary>
    public Touch TouchOn(GameObject target, TouchPhase phase, int finger = 0, float offsetX = 0, float offsetY = 0)
    {
        // Reverses Button's conversion: a control made at (1180, 100) yields a touch at (1180,
        // 100). The offsets shift the touch from there, as the example's steering drag starts 60
        // pixels above the wheel's centre.
        Vector3 at = ControlsCam.WorldToScreenPoint(target.transform.position);
        return new Touch { fingerId = finger, position = new Vector2(at.x + offsetX, at.y + offsetY), phase = phase };
    }

    /// <summary>A touch that begins on the control one frame and ends the next.</summary>
    public void Tap(GameObject target)
    {
        // Each phase gets its own frame, so the scripts see Began and Ended on separate frames.
        Input.SetTouches(TouchOn(target, TouchPhase.Began));
        Host.Frame();
        Input.SetTouches(TouchOn(target, TouchPhase.Ended));
        Host.Frame();
    }
}
