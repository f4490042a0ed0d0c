/*
 * Runs one driving step of a level. Enabling it points the HUD, minimap, follow camera, steering
 * controls and interior view at the assigned vehicle, and records TaskID in PlayerPrefs under the
 * active scene's name. While the next-task button is showing, a touch that begins on that button
 * starts the completion routine of the child TaskComVehicle component. LastBitDone then hides the
 * HUD and stops the vehicle. It then either saves and hands over to NextTaskPoint or, on the last
 * step, opens the level-complete menu.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
[Serializable]
public class CarTask5 : MonoBehaviour
{
	public GameObject ThisTaskPoint;
	public GameObject MiniMap;
	public GameObject LevelCompleteMenu;
	public GameObject PedalsObject;
	public GameObject[] SteerControls;
	/// <summary>
	/// Index into SteerControls, read from the "SteerID" preference with a default of 0. OnEnable
	/// builds the array with four slots, so the index must lie in 0..3.
	/// </summary>
	private int steerid;
	public MiniMap5 MiniMapScript;
	public MainCamera5 MainCamScript;
	public Camera ControlsCam;
	public GameObject NextTaskButt;
	public Collider NextTaskButtColl;
	public GameObject MessageBox;
	public GameObject PauseButton;
	public SettingsMenu5 SettingMenuScript;
	public PauseMenuButton5 PauseButtScript;
	public SaveLoadJava5 ObjectsSaveLoad;
	public TaskCompVeichle5 TaskCompScript;
	public GameObject CamScreenFade;
	[Header("Assign All Below In Every Task")]
	public GameObject Message;
	public int TaskID;
	public bool LastTask;
	public GameObject NextTaskPoint;
	public WheelCollider[] WheelsForSteer;
	public PlayerCar5 PlayerCarScript;
	public GameObject PlayerIcon;
	public Transform MiniMapInCarIconParent;
	public Transform MiniMapInCarIconChild;
	public Transform MiniMapTargetIcon;
	public Transform CameraTarget;
	public float CameraDistance;
	/// <summary>
	/// Found by name in OnEnable, which runs before any Update can use it.
	/// </summary>
	private TaskCompVeichle5 TaskCompVeichleScript;
	private GameObject SwitchCamButt;
	private GameObject CarInterior;
	private MeshRenderer EnabDisabMesh;

	public virtual void Start()
	{
		StartCoroutine_Auto(PlayerCarScript.StartTheVeichle());
	}

	public virtual void Update()
	{
		// Touches are checked only while the next-task button is active in the hierarchy.
		if (!NextTaskButt.activeInHierarchy)
		{
			return;
		}
		int i = 0;
		while (i < Input.touchCount)
		{
			Touch touch = Input.GetTouch(i);
			Ray ray = ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit raycastHit = default(RaycastHit);
			// A touch counts only in its first frame, and only if the ray from the controls camera
			// hits the button's own collider within 10 units. A finger held down does not start
			// the routine again.
			if (Physics.Raycast(ray, out raycastHit, 10f) && touch.phase == TouchPhase.Began && raycastHit.collider == NextTaskButtColl)
			{
				StartCoroutine_Auto(TaskCompVeichleScript.DoWork());
			}
			i++;
		}
	}

	public virtual void OnEnable()
	{
		// Rebuilds SteerControls from the first three assigned entries plus child 4 of the pedals'
		// parent, so a stored SteerID of 3 selects that extra control.
		GameObject[] CheckObjects = new GameObject[4];
		for (int i = 0; i < 3; i++)
		{
			CheckObjects[i] = SteerControls[i];
		}
		CheckObjects[3] = PedalsObject.transform.parent.GetChild(4).gameObject;
		SteerControls = new GameObject[4];
		for (int j = 0; j < 4; j++)
		{
			SteerControls[j] = CheckObjects[j];
		}
		// Stores this step's TaskID under the scene name, for example the key "Level2" gets the
		// value 4.
		PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, TaskID);
		TaskCompVeichleScript = (TaskCompVeichle5)transform.Find("TaskComVehicle").GetComponent("TaskCompVeichle5");
		MessageBox.SetActive(true);
		Message.SetActive(true);
		PauseButton.SetActive(true);
		EnableControls();
		SettingMenuScript.ConnectedTask = gameObject;
		PauseButtScript.DoSetting(PlayerCarScript, Message);
		PlayerIcon.SetActive(true);
		MiniMapInCarIconParent.gameObject.SetActive(true);
		MiniMapInCarIconChild.gameObject.SetActive(true);
		MiniMapScript.EnableAll(MiniMapInCarIconParent, MiniMapInCarIconChild, MiniMapTargetIcon, CameraTarget);
		MiniMap.SetActive(true);
		MainCamScript.changetarget(CameraTarget, CameraTarget.gameObject.GetComponent<Rigidbody>(), CameraDistance, false);
		Transform parent = PauseButton.transform.parent;
		SwitchCamButt = parent.GetChild(1).gameObject;
		// The interior is looked for first directly under the camera target, then under the
		// excavator path.
		if (CameraTarget.Find("Interior"))
		{
			CarInterior = CameraTarget.Find("Interior").gameObject;
		}
		else if (CameraTarget.Find("Excavator/excavator base/Interior"))
		{
			CarInterior = CameraTarget.Find("Excavator/excavator base/Interior").gameObject;
		}
		// When the vehicle has a MeshModel child, its renderer goes to the camera switch button.
		// Otherwise null is passed in its place.
		if (CameraTarget.Find("MeshModel"))
		{
			EnabDisabMesh = CameraTarget.Find("MeshModel").gameObject.GetComponent<MeshRenderer>();
			SwitchCamButt.GetComponent<SwitchCamButton5>().AssignValues(MainCamScript.gameObject, CarInterior, EnabDisabMesh, ControlsCam);
		}
		else if (!CameraTarget.Find("MeshModel"))
		{
			SwitchCamButt.GetComponent<SwitchCamButton5>().AssignValues(MainCamScript.gameObject, CarInterior, null, ControlsCam);
		}
		SwitchCamButt.SetActive(true);
		// The interior receives the vehicle body, the controls camera, the collider of the first
		// child of the pause button's parent, and the first steering wheel collider.
		CarInterior.GetComponent<Interior5>().AssignValues(CameraTarget.gameObject.GetComponent<Rigidbody>(), ControlsCam, parent.GetChild(0).gameObject.GetComponent<Collider>(), WheelsForSteer[0]);
		CamScreenFade.SetActive(true);
	}

	public virtual void LastBitDone()
	{
		SwitchCamButt.SetActive(false);
		MiniMap.SetActive(false);
		PlayerIcon.SetActive(false);
		MiniMapInCarIconChild.gameObject.SetActive(false);
		// Clearing the target stops the main camera from following the vehicle.
		MainCamScript.target = null;
		PlayerCarScript.StopTheVeichle();
		DisableControls();
		Message.SetActive(false);
		if (NextTaskButt)
		{
			NextTaskButt.SetActive(false);
		}
		if (!LastTask)
		{
			// Saving happens before the next point is activated.
			ObjectsSaveLoad.Save();
			NextTaskPoint.SetActive(true);
			ThisTaskPoint.SetActive(false);
		}
		else if (LastTask)
		{
			LevelCompleteMenu.SetActive(true);
		}
	}

	public virtual void DisableControls()
	{
		PedalsObject.SetActive(false);
		// Reads the preference again rather than reusing steerid, so the control hidden is the one
		// currently selected.
		steerid = PlayerPrefs.GetInt("SteerID", 0);
		SteerControls[steerid].SetActive(false);
	}

	public virtual void EnableControls()
	{
		PedalsObject.SetActive(true);
		SetSteerObject();
	}

	public virtual void SetSteerObject()
	{
		steerid = PlayerPrefs.GetInt("SteerID", 0);
		SteerControls[steerid].SetActive(true);
		// Hands the wheel colliders to the chosen steering control through its changewheel
		// message.
		SteerControls[steerid].SendMessage("changewheel", WheelsForSteer);
	}

	public virtual void Main()
	{
	}
}
