using UnityEngine;

/// <summary>
/// A crane of several parts, the ones windupcrane folds. A touch that begins on ButtonColls[j] holds
/// button j for that finger until that finger ends: 0 and 1 turn CraneBase left and right about y,
/// 2 and 3 lift and lower CraneArmHolder about x, 4 and 5 move the ArmBars out and in along their
/// local z, from the folded -0.05 to MaxBarsOut.
/// </summary>
[System.Serializable]
public class Crane5 : MonoBehaviour
{
	public Camera ControlsCam;
	public Transform CraneBase;
	public Transform CraneArmHolder;
	public Transform[] ArmBars;
	public Collider[] ButtonColls;				//Base left, base right, arm up, arm down, bars out, bars in.
	public float Speed = 20f;					//Degrees a second for the base and the arm holder.
	public float BarsSpeed = 0.5f;				//Units a second for the arm bars.
	public float MaxArmLift = 60f;
	public float MaxBarsOut = 2f;
	public AudioSource MovementSound;
	public bool StopOperating = true;			//Set by the task that uses this crane.

	private int[] Fingers = new int[] { -1, -1, -1, -1, -1, -1 };

	public void Update()
	{
		if (StopOperating)
			return;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Ray ray = ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit hit;
			bool began = Physics.Raycast(ray, out hit, 10) && touch.phase == TouchPhase.Began;
			for (int j = 0; j < ButtonColls.Length; j++)
			{
				if (began && hit.collider == ButtonColls[j])
					Fingers[j] = touch.fingerId;
				if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && Fingers[j] == touch.fingerId)
					Fingers[j] = -1;
			}
		}
		float turn = Speed * Time.deltaTime;
		bool moving = false;
		if (Fingers[0] != -1 || Fingers[1] != -1)
		{
			Vector3 baserot = CraneBase.localEulerAngles;
			baserot.y += Fingers[0] != -1 ? -turn : turn;
			CraneBase.localEulerAngles = baserot;
			moving = true;
		}
		if (Fingers[2] != -1 || Fingers[3] != -1)
		{
			// Lifting turns the holder's x negative, up to MaxArmLift; 0 is folded flat.
			Vector3 armrot = CraneArmHolder.localEulerAngles;
			float lift = armrot.x > 180 ? 360 - armrot.x : -armrot.x;
			armrot.x = -Mathf.MoveTowards(lift, Fingers[2] != -1 ? MaxArmLift : 0, turn);
			CraneArmHolder.localEulerAngles = armrot;
			moving = true;
		}
		if (Fingers[4] != -1 || Fingers[5] != -1)
		{
			foreach (Transform ArmBar in ArmBars)
			{
				Vector3 barpos = ArmBar.localPosition;
				barpos.z = Mathf.MoveTowards(barpos.z, Fingers[4] != -1 ? MaxBarsOut : -0.05f, BarsSpeed * Time.deltaTime);
				ArmBar.localPosition = barpos;
			}
			moving = true;
		}
		if (moving && !MovementSound.isPlaying)
			MovementSound.Play();
		else if (!moving && MovementSound.isPlaying)
			MovementSound.Stop();
	}
}
