using UnityEngine;

/// <summary>
/// One moving part, a ramp, an arm or a fork, turned about its local x by an up and a down button.
/// A touch that begins on a button holds it for that finger until that finger ends; while held the
/// part turns toward that button's limit, never down while CanMoveDown is false.
/// </summary>
[System.Serializable]
public class CraneSingle5 : MonoBehaviour
{
	public Camera ControlsCam;
	public Transform MovingPart;
	public Collider UpButtColl;
	public Collider DownButtColl;
	public float Speed = 20f;					//Degrees a second.
	public float MinRot;						//The down button's limit.
	public float MaxRot = 45f;					//The up button's limit.
	public AudioSource MovementSound;
	public bool StopOperating = true;			//Set by the task that uses this part.
	public bool CanMoveDown = true;				//Set false by ForkLiftPow5 while its sensor holds a collider.

	private int UpFinger = -1;
	private int DownFinger = -1;

	public void Update()
	{
		if (StopOperating)
			return;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Ray ray = ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 10) && touch.phase == TouchPhase.Began)
			{
				if (hit.collider == UpButtColl)
					UpFinger = touch.fingerId;
				else if (hit.collider == DownButtColl)
					DownFinger = touch.fingerId;
			}
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if (UpFinger == touch.fingerId)
					UpFinger = -1;
				if (DownFinger == touch.fingerId)
					DownFinger = -1;
			}
		}
		bool moving = UpFinger != -1 || (DownFinger != -1 && CanMoveDown);
		if (moving)
		{
			SetAngle(Mathf.MoveTowards(GetAngle(), UpFinger != -1 ? MaxRot : MinRot, Speed * Time.deltaTime));
			if (!MovementSound.isPlaying)
				MovementSound.Play();
		}
		else if (MovementSound.isPlaying)
			MovementSound.Stop();
	}

	/// <summary>
	/// The part's turn about x in degrees, from -180 to 180.
	/// </summary>
	private float GetAngle()
	{
		float angle = MovingPart.localEulerAngles.x;
		return angle > 180 ? angle - 360 : angle;
	}

	private void SetAngle(float angle)
	{
		Vector3 rot = MovingPart.localEulerAngles;
		rot.x = angle;
		MovingPart.localEulerAngles = rot;
	}

	/// <summary>
	/// Stores the part's turn under id, so another task can put it back.
	/// </summary>
	public void SetRot(int id)
	{
		PlayerPrefs.SetFloat(id.ToString(), GetAngle());
		PlayerPrefs.Save();
	}

	public void GetRot(int id)
	{
		if (PlayerPrefs.HasKey(id.ToString()))
			SetAngle(PlayerPrefs.GetFloat(id.ToString()));
	}

	public void TouchFinished()
	{
		UpFinger = -1;
		DownFinger = -1;
		MovementSound.Stop();
	}
}
