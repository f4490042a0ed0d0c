using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The free level's organiser. StartTheGame() hands the vehicle to the pause button and starts it
/// with its controls; a touch that begins on the mode button stores the car's place and loads the
/// scene whose build index is the button's tag; Start() puts the car back at its stored place.
/// </summary>
[System.Serializable]
public class TaskOrganizerFreeMode5 : MonoBehaviour
{
	public Camera ControlsCam;
	public PlayerCar5 PlayerCarScript;
	public GameObject PauseButton;
	public PauseMenuButton5 PauseButtScript;
	public GameObject PedalsObject;
	public GameObject[] SteerControls;			//The four steer styles, in SteerID order.
	public WheelCollider[] WheelsForSteer;
	public PosCheck_ModeMenuTrig5 PosCheckScript;	//Holds the car, the mode button and the stored place.
	public Collider ModeMenuButtColl;

	private int steerid;

	public void Start()
	{
		string LevelName = SceneManager.GetActiveScene().name;
		if (PlayerPrefs.HasKey(LevelName + "PosX"))
		{
			PosCheckScript.PlayerCar.position = new Vector3(PlayerPrefs.GetFloat(LevelName + "PosX"), PlayerPrefs.GetFloat(LevelName + "PosY"), PlayerPrefs.GetFloat(LevelName + "PosZ"));
			PosCheckScript.PlayerCar.eulerAngles = new Vector3(PlayerPrefs.GetFloat(LevelName + "RotX"), PlayerPrefs.GetFloat(LevelName + "RotY"), PlayerPrefs.GetFloat(LevelName + "RotZ"));
		}
	}

	public void Update()
	{
		if (!PosCheckScript.ModeMenuButt.activeInHierarchy)
			return;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Ray ray = ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 10) && touch.phase == TouchPhase.Began && hit.collider == ModeMenuButtColl)
			{
				PosCheckScript.SetPosAndRot();
				// PosCheck_ModeMenuTrig5 put the mode's number in the button's tag.
				SceneManager.LoadScene(int.Parse(PosCheckScript.ModeMenuButt.tag));
				return;
			}
		}
	}

	public void StartTheGame()
	{
		PauseButton.SetActive(true);
		PauseButtScript.DoSetting(PlayerCarScript, null);
		EnableControls();
		StartCoroutine(PlayerCarScript.StartTheVeichle());
	}

	public void DisableControls()
	{
		PedalsObject.SetActive(false);
		steerid = PlayerPrefs.GetInt("SteerID", 0);
		SteerControls[steerid].SetActive(false);
	}

	public void EnableControls()
	{
		PedalsObject.SetActive(true);
		steerid = PlayerPrefs.GetInt("SteerID", 0);
		SteerControls[steerid].SetActive(true);
		// The active steer control receives the wheels it should turn.
		SteerControls[steerid].SendMessage("changewheel", WheelsForSteer);
	}
}
