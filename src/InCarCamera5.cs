/*
 * Lets one finger turn this camera sideways: each touch is raycast through ControlsCam, and only a
 * drag that began on CamTouchColl changes the clamped yaw.
 */
using UnityEngine;

[System.Serializable]
public class InCarCamera5 : MonoBehaviour
{
	//Explanations didn't continue, there are similar things mentined in Interior5.

	private Transform ThisCam;
	
	public Collider CamTouchColl;
	
	public Camera ControlsCam;
	
	private float NewRot;
	
	private float leftlimit;
	
	private float rightlimit;

	public bool minimapfing = false;

	public bool steertouched = false;

	public bool pedaltouched = false;

	public bool menuopen = false;


	/// <summary>
	/// Holds -1 while no finger is tracked; the fingerId is stored on Began over CamTouchColl and
	/// cleared when that finger ends or is canceled.
	/// </summary>
	private int FingerID = -1;
	
	public void Start ()
	{
		
		ThisCam = transform;
		
		NewRot = ThisCam.eulerAngles.y;
		
		leftlimit = NewRot;
		
		// The yaw can only grow from the start angle, by up to 30 degrees: a start of 90 gives a
		// range of 90 to 120.
		rightlimit = NewRot + 30;
		
	}
		
	public void Update ()
	{
		int i = 0;
		while (i < Input.touchCount) {
			Touch touch = Input.GetTouch(i);
			Ray raytocontrolscam = ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit hit;
			if (Physics.Raycast(raytocontrolscam, out hit, 10)) {

				if(hit.collider == CamTouchColl){

					if(touch.phase==TouchPhase.Began){

						FingerID = touch.fingerId;
					}

					if(FingerID==touch.fingerId && touch.phase==TouchPhase.Moved){
					
						NewRot += touch.deltaPosition.x*15*Time.deltaTime;
						NewRot = Mathf.Clamp(NewRot,leftlimit,rightlimit);
						// Slerp by 5*deltaTime eases toward the clamped yaw instead of snapping to
						// it.
						ThisCam.rotation = Quaternion.Slerp(ThisCam.rotation, Quaternion.Euler(0,NewRot,0), 5*Time.deltaTime);
					
					}

					if((FingerID == touch.fingerId) && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)){

						FingerID = -1;
					}

				}
			}
			i++;
		}

	}
}
