/*
 * Runs one crane-operating step of a level. Enabling it records TaskID under the scene name, shows
 * the message and pause UI, and points the camera at the crane. It also lets either the
 * single-crane or the multiple-crane script operate. LastBitDone locks the crane, hides its
 * controls, and moves on to the next point or the level-complete menu. For a crane truck that is
 * not on the last step, three chained coroutines first retract the arm bars, turn the base back
 * and bring the arm holder back. Only then do they save and activate the next point.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
[Serializable]
public class CraneTask5 : MonoBehaviour
{
	public GameObject LevelCompleteMenu;
	public GameObject ThisTaskPoint;
	public MainCamera5 MainCamScript;
	public GameObject MessageBox;
	public SettingsMenu5 SettingMenuScript;
	public PauseMenuButton5 PauseButtScript;
	public SaveLoadJava5 ObjectsSaveLoad;
	public GameObject PauseButton;
	public GameObject CamScreenFade;
	[Header("Assign All Below In Every Task")]
	public GameObject NextTaskPoint;
	public GameObject Message;
	public int TaskID;
	public bool LastTask;
	public Transform CameraTarget;
	public Rigidbody CameraTargetRB;
	public float CameraDistance;
	public GameObject AllControlsObject;
	[Header("Plz Tick/Supply Accordingly Below 6")]
	public bool UsingCraneSingle;
	public CraneSingle5 SingleCraneScript;
	public bool OpenRampsTask;
	public bool CloseRampsTask;
	public Crane5 MultipleCraneScript;
	public GameObject OnBoardTaskCompObj;
	public GameObject TargetProjector;
	[Header("Supply Only If Crane Truck")]
	public bool IsThisCraneTruck;
	public Transform CraneBase;
	public Transform CraneArmHolder;
	public Transform[] ArmBars;
	public bool winding;

	public virtual void OnEnable()
	{
		CamScreenFade.SetActive(true);
		PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, TaskID);
		MessageBox.SetActive(true);
		Message.SetActive(true);
		PauseButton.SetActive(true);
		SettingMenuScript.ConnectedTask = gameObject;
		PauseButtScript.DoSetting(null, Message);
		MainCamScript.changetarget(CameraTarget, CameraTargetRB, CameraDistance, false);
		if (UsingCraneSingle)
		{
			SingleCraneScript.StopOperating = false;
			// Closing-ramps steps call GetRot with TaskID when the step starts. Opening-ramps
			// steps call SetRot with TaskID + 2 when it ends, so TaskID 3 gives SetRot(5).
			if (CloseRampsTask)
			{
				SingleCraneScript.GetRot(TaskID);
			}
		}
		else if (!UsingCraneSingle)
		{
			MultipleCraneScript.StopOperating = false;
		}
		if (IsThisCraneTruck)
		{
			// The truck's PlayerCar5 is found two parents above CraneBase. The truck is stopped
			// and pending camera touches are cancelled before the crane controls are shown.
			PlayerCar5 playerCar = (PlayerCar5)CraneBase.parent.parent.GetComponent("PlayerCar5");
			playerCar.StopTheVeichle();
			MainCamScript.CancelAllTouches();
		}
		AllControlsObject.SetActive(true);
		if (OnBoardTaskCompObj)
		{
			OnBoardTaskCompObj.SetActive(true);
		}
		if (TargetProjector)
		{
			TargetProjector.SetActive(true);
		}
	}

	public virtual void LastBitDone()
	{
		Message.SetActive(false);
		MainCamScript.target = null;
		if (UsingCraneSingle)
		{
			SingleCraneScript.StopOperating = true;
			if (OpenRampsTask)
			{
				SingleCraneScript.SetRot(TaskID + 2);
			}
			// TouchFinished runs for both kinds of ramp step, but not for plain single-crane
			// steps.
			if (OpenRampsTask || CloseRampsTask)
			{
				SingleCraneScript.TouchFinished();
			}
		}
		else if (!UsingCraneSingle)
		{
			MultipleCraneScript.StopOperating = true;
		}
		AllControlsObject.SetActive(false);
		if (TargetProjector)
		{
			TargetProjector.SetActive(false);
		}
		if (!LastTask)
		{
			// A crane truck puts off saving and the hand-over until windupcrane2 finishes.
			if (IsThisCraneTruck)
			{
				StartCoroutine_Auto(windupcrane());
			}
			else if (!IsThisCraneTruck)
			{
				NextTaskPoint.SetActive(true);
				ObjectsSaveLoad.Save();
				ThisTaskPoint.SetActive(false);
			}
		}
		else if (LastTask)
		{
			LevelCompleteMenu.SetActive(true);
			// The last step also saves and hides its point after showing the menu.
			ObjectsSaveLoad.Save();
			ThisTaskPoint.SetActive(false);
		}
	}

	public virtual IEnumerator windupcrane()
	{
		// Mathf.MoveTowards clamps to its target, so the exact comparison with -0.05 is eventually
		// met. At 0.5 units per second, a bar at z = 0.95 takes about 2 seconds. The loop tests
		// only the first bar.
		while (ArmBars[0].localPosition.z != -0.05f)
		{
			foreach (Transform ArmBar in ArmBars)
			{
				Vector3 localPosition = ArmBar.localPosition;
				localPosition.z = Mathf.MoveTowards(localPosition.z, -0.05f, 0.5f * Time.deltaTime);
				ArmBar.localPosition = localPosition;
			}
			yield return null;
		}
		StartCoroutine_Auto(windupcrane1());
	}

	public virtual IEnumerator windupcrane1()
	{
		// Moves the y component of the base's local rotation toward 0 at 0.5 per second, then
		// starts the arm-holder stage.
		while (CraneBase.localRotation.y != 0f)
		{
			Quaternion localRotation = CraneBase.localRotation;
			localRotation.y = Mathf.MoveTowards(localRotation.y, 0f, 0.5f * Time.deltaTime);
			CraneBase.localRotation = localRotation;
			yield return null;
		}
		StartCoroutine_Auto(windupcrane2());
	}

	public virtual IEnumerator windupcrane2()
	{
		while (CraneArmHolder.localRotation.x != 0f)
		{
			Quaternion localRotation = CraneArmHolder.localRotation;
			localRotation.x = Mathf.MoveTowards(localRotation.x, 0f, 0.5f * Time.deltaTime);
			CraneArmHolder.localRotation = localRotation;
			yield return null;
		}
		// Reached only after all three stages finish, with the same save-then-advance order as the
		// branch for steps that are not crane trucks.
		ObjectsSaveLoad.Save();
		NextTaskPoint.SetActive(true);
		ThisTaskPoint.SetActive(false);
	}

	public virtual void Main()
	{
	}
}
