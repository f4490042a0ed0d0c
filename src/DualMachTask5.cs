using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// for dual machines
/// applicable for multiple WheelForSteer
/// Uses SetSteerObject() to assign steer object manully
/// AssignWheelsFor an array now
/// support for one/multiple cranescripts
/// </summary>
[System.Serializable]
public class DualMachTask5 : MonoBehaviour
{
    public GameObject LevelCompleteMenu, ThisTaskPoint;                         // Menu to appear at completion of level
    public MainCamera5 MainCamScript;
    public GameObject MiniMap;                                                  // the minimap to receive postion of objects and icons for minimap
    public MiniMap5 MiniMapScript;
    public GameObject PedalsObject;
    public GameObject[] SteerControls;                                          // the list of games objects that have steer script in them, example joysteer or stering steer
    int steerid; // for multiple steering wheel

    bool UsingCrane;

    public GameObject MessageBox, PauseButton;                                  // message box is for task to do info like speed etc
    public Camera ControlsCam;
    // for on/off of these objects while using the crane or in car
    public GameObject NextTaskButt, SwitchMachButt;
    public Collider NextTaskButtColl, SwitchMachButtColl;                       // set the camera that holds the buttons
    public SettingsMenu5 SettingMenuScript;                                     // set the settingsmenuscript to connect it to crane/car controls to activate in setting
    public PauseMenuButton5 PauseButtScript;
    public SaveLoadJava5 ObjectsSaveLoad;
    public GameObject CamScreenFade;

    // following values are for if truck is crane truck craneretract [from cranescript]
    [Header("Supply Only If Crane Truck")]
    public Transform CraneBase;                                                 // forst the crane to retract vertical 
    public Transform CraneArmHolder;                                            // finally the holder to lay down finished truck in place
    public Transform[] ArmBars;
    [Header("Assign All Below In Every Task")]
    public bool IsThisCraneTruck;
    public GameObject Message;
    public int TaskID;
    public bool LastTask;
    public GameObject NextTaskPoint;
    public PauseMenu5 PauseMenuScript;  // pausemenu script
    public Transform CameraTargetCar;
    public float CameraDistanceCar; // camera distance while ubsing truck
    public GameObject PlayerIcon;   // icon to show on the map
    public Transform MiniMapInCarIconParent, MiniMapInCarIconChild, MiniMapTargetIcon;   // therse icons are in object hierarchy
    public PlayerCar5 PlayerCarScript; // to access refrences as start/stop veichle
    public Rigidbody PlayerCarRB;

    public WheelCollider[] WheelsForSteer;

    public bool UsingCraneSingle;                                               // for multipoing choose if single or not from editor
    public CraneSingle5 SingleCraneScript;                                      // for only one crane
    public Crane5 MultipleCraneScript;                                          // to access movementsound & start/stop of crane multiple
    public GameObject CraneControlsObject;
    public Transform CameraTargetCrane;  // camera target while using crane
    public Rigidbody CameraTargetCraneRB;
    public float CameraDistanceCrane;
    public GameObject OnBoardTaskCompObj; // any extra object active only in this task
    
    TaskCompVeichle5 TaskCompVeichleScript; // for checking veichle type in completion
    GameObject SwitchCamButt, CarInterior;  // for adding camswitch & interior scripts
    MeshRenderer EnabDisabMesh;
    void Start ()
    {
        StartCoroutine(PlayerCarScript.StartTheVeichle());
    }
    void Update()
    {
        // following code for taking control of controls that appear within world like arrows control etc
        if (SwitchMachButt.activeInHierarchy || NextTaskButt.activeInHierarchy)
        {
            // Every touch is tested, so a second finger on a button still counts even while the
            // first one is steering.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                Ray ray = ControlsCam.ScreenPointToRay(touch.position);
                RaycastHit hit = new RaycastHit();
                // The ray reaches only 10 units from ControlsCam, so the button colliders must sit
                // within that range.
                if (Physics.Raycast(ray, out hit, 10))
                {
                    // Only the Began phase counts, so holding a finger on a button fires it once,
                    // not once per frame.
                    if (touch.phase == TouchPhase.Began)
                    {
                        if (hit.collider == NextTaskButtColl)         // done button
                        {
                            LastBitDone();
                        }
                        else if (hit.collider == SwitchMachButtColl)  // switch machine button pressed
                        {
                            SwitchMachine();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// this enables all the controls for buttons and mini map and connects to pause menu for scene pause
    /// this disables gameobjects and sets buttons to true
    /// </summary>
    public void OnEnable()
    {
        // SteerControls must hold at least three entries here; only the first three are kept and a
        // fourth is taken from the pedals' parent.
        GameObject[] CheckObjects = new GameObject[4];
        for (int i = 0; i < 3; i++)
        {
            CheckObjects[i] = SteerControls[i];
        }
        // Assumes the pedals' parent has at least five children; the fifth becomes steer option 3,
        // so a saved SteerID of 3 selects it.
        CheckObjects[3] = PedalsObject.transform.parent.GetChild(4).gameObject;
        // The array is rebuilt with exactly four entries on every enable, so any steer objects
        // past index 2 in the inspector are dropped.
        SteerControls = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            SteerControls[i] = CheckObjects[i];
        }

        CamScreenFade.SetActive(true);
        // save that particular task id
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, TaskID);
        MessageBox.SetActive(true);
        Message.SetActive(true);
        PauseButton.SetActive(true);
        SwitchMachButt.SetActive(true);
        EnableControls();
        MiniMap.SetActive(true);
        SettingMenuScript.ConnectedTask = this.gameObject;
        PauseButtScript.DoSetting(PlayerCarScript, Message);
        PlayerIcon.SetActive(true);
        MiniMapInCarIconParent.gameObject.SetActive(true);
        MiniMapInCarIconChild.gameObject.SetActive(true);
        MiniMapScript.EnableAll(MiniMapInCarIconParent, MiniMapInCarIconChild, MiniMapTargetIcon, CameraTargetCar);
        MainCamScript.changetarget(CameraTargetCar, PlayerCarRB, CameraDistanceCar, false);
        if (OnBoardTaskCompObj)
            OnBoardTaskCompObj.SetActive(true);
        // for connection and assigning of script referencessetswitch & set interior to swtch button
        // find and sets reference to the switchcambutt - for adding the script
        Transform Parent = PauseButton.transform.parent;
        // Relies on the pause button's parent keeping the camera switch button at child index 1
        // and the interior collider at index 0.
        SwitchCamButt = Parent.GetChild(1).gameObject;
        // interior - for adding the script
        if (CameraTargetCar.Find("Interior"))
            CarInterior = CameraTargetCar.Find("Interior").gameObject;      // find interior & assign it to variable
        else if (CameraTargetCar.Find("Excavator/excavator base/Interior"))
            CarInterior = CameraTargetCar.Find("Excavator/excavator base/Interior").gameObject;      // find interior & assign it to variable
        // getting mesh rendere of camera target car, it will be assiged to variable
        if (CameraTargetCar.Find("MeshModel"))
        {
            EnabDisabMesh = CameraTargetCar.Find("MeshModel").gameObject.GetComponent<MeshRenderer>();
            // Without a MeshModel child the button gets a null mesh, so it has no car body to hide
            // or show.
            SwitchCamButt.GetComponent<SwitchCamButton5>().AssignValues(MainCamScript.gameObject, CarInterior, EnabDisabMesh, ControlsCam);   // sent button the data
        }
        else if (!CameraTargetCar.Find("MeshModel"))
            SwitchCamButt.GetComponent<SwitchCamButton5>().AssignValues(MainCamScript.gameObject, CarInterior, null, ControlsCam);  // sent button the data

        SwitchCamButt.SetActive(true);
             // set refrences to interior
        CarInterior.GetComponent<Interior5>().AssignValues(CameraTargetCar.gameObject.GetComponent<Rigidbody>(), ControlsCam,      // set main camera to control crane,
            Parent.GetChild(0).gameObject.GetComponent<Collider>(), WheelsForSteer[0]);           //interior to activate/deactivate
        
    }
    /// <summary>
    /// For last bit done - it disables the controls in use
    ///  then shows level complete menu or the next task point
    /// </summary>
    public void LastBitDone()
    {

        Message.SetActive(false);                 // message box
        // The camera target is cleared before the menu or next task point appears, so the camera
        // stops following either machine.
        MainCamScript.target = null;
        SwitchMachButt.SetActive(false);
        SwitchCamButt.SetActive(false);
        // Shutdown follows whichever machine is active; the truck or crane that is not in use is
        // left as it already was.
        if (!UsingCrane)
        {
            PlayerCarScript.StopTheVeichle();
            DisableControls();
            MiniMap.SetActive(false);
            PlayerIcon.SetActive(false);
            MiniMapInCarIconChild.gameObject.SetActive(false);
        }
        else if (UsingCrane)
        {
            if (UsingCraneSingle)
                SingleCraneScript.StopOperating = true;
            else if (!UsingCraneSingle)
                MultipleCraneScript.StopOperating = true;
            CraneControlsObject.SetActive(false);
        }
       
        if (!LastTask)
            NextTaskPoint.SetActive(true);
        else if (LastTask)
            LevelCompleteMenu.SetActive(true);
        // Progress is saved only after the next task point or completion menu is turned on, so
        // that state goes into the save.
        ObjectsSaveLoad.Save();
        ThisTaskPoint.SetActive(false);
    }
    // this is to switch control from truck to crane - it disables controls used to control truck and enables controls used to control crane
    public void SwitchMachine()
    {
        if (UsingCrane && IsThisCraneTruck)
            StartCoroutine(windupcrane());   // a crane truck folds its crane first; windupcrane2 then calls SwitchToCar
        else if (UsingCrane)
            SwitchToCar();
        else if (!UsingCrane)
            SwitchToCrane();
    }
     /// <summary>
     /// start the veichle and disble cracn controls & script
     /// </summary>
    public void SwitchToCar()
    {
        UsingCrane = false;
        // The target is cleared first so changetarget can start from a clean state; the final true
        // argument differs from the false used on first enable.
        MainCamScript.target = null;
        if (UsingCraneSingle)
            SingleCraneScript.StopOperating = true;
        else if (!UsingCraneSingle)
            MultipleCraneScript.StopOperating = true;
        CraneControlsObject.SetActive(false);
        StartCoroutine(PlayerCarScript.StartTheVeichle());
        PedalsObject.SetActive(true);
        // steerid is the value last read from PlayerPrefs, so a steer option changed while in the
        // crane appears only after SetSteerObject runs again.
        SteerControls[steerid].SetActive(true);
        MiniMap.SetActive(true);
        MiniMapScript.EnableAll(MiniMapInCarIconParent, MiniMapInCarIconChild, MiniMapTargetIcon, CameraTargetCar);
        MainCamScript.changetarget(CameraTargetCar, PlayerCarRB, CameraDistanceCar, true);
    }
     /// <summary>
     /// stop the veichle
     /// </summary>
    public void SwitchToCrane()
    {
        UsingCrane = true;
        MainCamScript.target = null;
        PlayerCarScript.StopTheVeichle();
        PedalsObject.SetActive(false);
        SteerControls[steerid].SetActive(false);
        MiniMap.SetActive(false);
        // activate crane controls
        if (UsingCraneSingle)
            SingleCraneScript.StopOperating = false;
        else if (!UsingCraneSingle)
            MultipleCraneScript.StopOperating = false;
        CraneControlsObject.SetActive(true);
        MainCamScript.changetarget(CameraTargetCrane, CameraTargetCraneRB, CameraDistanceCrane, true);
    }
    /// <summary>
    /// disables the side, the object for left side or light rigth movent contoroler
    /// </summary>
    public void DisableControls()
    {
        PedalsObject.SetActive(false);
        // for multiple steering objects traped in array
        steerid = PlayerPrefs.GetInt("SteerID", 0);
        SteerControls[steerid].SetActive(false);
    }
    /// <summary>
    /// enables the side, the object for left side or light rigth movent contoroler
    /// </summary>
    public void EnableControls()
    {
        PedalsObject.SetActive(true);
        SetSteerObject();
    }
    // for setting just the steer object, if pclicked more than one option enabled this will be used to be changed response etc
    public void SetSteerObject()
    {
        // A saved SteerID must be 0 to 3, or indexing the four-entry array throws.
        steerid = PlayerPrefs.GetInt("SteerID", 0);
        SteerControls[steerid].SetActive(true);
        // The wheel array goes by SendMessage, so the chosen steer object needs a changewheel
        // method that takes it.
        SteerControls[steerid].SendMessage("changewheel", WheelsForSteer);
    }

    /// <summary>
    /// for crane truck specific - folds crane and arm stover back to normal
    /// </summary>
    /// <returns></returns>
    public IEnumerator windupcrane()  // wind up crane
    {
        // Only ArmBars[0] is tested for exact equality; MoveTowards lands exactly on the target,
        // so the loop ends after about distance divided by 0.1 seconds, for example 0.5 units
        // takes 5 seconds.
        while (ArmBars[0].localPosition.z != -0.05f)
        {
            for (int i = 0; i < ArmBars.Length; i++)
            {
                ArmBars[i].localPosition = new Vector3
                (ArmBars[i].localPosition.x,
                ArmBars[i].localPosition.y,
                Mathf.MoveTowards(ArmBars[i].localPosition.z, -0.05f, 0.1f * Time.deltaTime)
                );
            }
            yield return null;
        }
        // Each stage starts the next only when it finishes: arms first, then base yaw, then arm
        // holder pitch, then control returns to the truck.
        StartCoroutine(windupcrane1());
    }
    /// <summary>
    /// sets the vertical axis to retract control arm
    /// </summary>
    /// <returns></returns>
    public IEnumerator windupcrane1()
    {
        // Only the raw quaternion y component is moved toward 0 while w stays the same, so the
        // result is not renormalised.
        while (CraneBase.localRotation.y != 0)
        {
            CraneBase.localRotation =
                new Quaternion
                (CraneBase.localRotation.x,
                Mathf.MoveTowards(CraneBase.localRotation.y, 0, 0.1f * Time.deltaTime),
                CraneBase.localRotation.z,
                CraneBase.localRotation.w
                );
            yield return null;
        }
        StartCoroutine(windupcrane2());
    }


    public IEnumerator windupcrane2()
    {
        while (CraneArmHolder.localRotation.x != 0)
        {
            CraneArmHolder.localRotation =
                new Quaternion
                (Mathf.MoveTowards(CraneArmHolder.localRotation.x, 0, 0.1f * Time.deltaTime),
                CraneArmHolder.localRotation.y,
                CraneArmHolder.localRotation.z,
                CraneArmHolder.localRotation.w
                );
            yield return null;
        }
        SwitchToCar();
    }
}
