using UnityEngine;

[System.Serializable]
public class Interior5 : MonoBehaviour
{
	private WheelCollider wheelcollider;							//Steer wheel collider for intcar steer when pressed.

	private Rigidbody Playercar;									//Set the car rigidbody.

	private Transform InCarCamera;									//Reference to incarcamera child object.

	private Transform SteerWheel;									//Reference to steerwheel child object.

	private Transform SpeedNeedle;									//Reference to speedneedle child object.

	private float Speedangle;										//Speed needle start angle initiator.

	private Transform RevNeedle;									//Reference to revneedle child object.

	private float Revangle;											//Rev needle start angle initiator.	

	private Collider CamTouchColl;									//Reference to camtouchcollider child object.

	private Camera ControlsCam;										//Reference to controlscam child object.

	private float NewRot;											//New rotation variable for camera target object.

	private float leftlimit;											//Left limit of the camera tursn in car.

	private float rightlimit;										//Right limit of the camera turns in car.

	private int FingerID = -1;										//Our finger id for seperation from multiple touches.

	/// <summary>
	/// -1 mirrors the steering wheel's turn, which the forklifter tag needs.
	/// </summary>
	private int SteerOreintation = 1;								//In case of 180 degree playercar mesh off set set to -1 if really needed!

	public void AssignValues(Rigidbody playercar, Camera controlscamera, Collider camtouchcollider, WheelCollider wheel)
	{

		CamTouchColl = camtouchcollider;

		ControlsCam = controlscamera;

		wheelcollider = wheel;

		Playercar = playercar;
	}
	
	public void Start ()
	{

		// The child order is fixed: camera, steering wheel, speed needle, rev needle.
		InCarCamera = transform.GetChild(0);

		SteerWheel = transform.GetChild(1);

		SpeedNeedle = transform.GetChild(2);

		RevNeedle = transform.GetChild(3);

		//Set initial camera data and limits.
		NewRot = InCarCamera.localEulerAngles.y;

		leftlimit = NewRot;

		// The camera can turn only up to 30 degrees to one side of its starting yaw.
		rightlimit = NewRot + 30;

		if(gameObject.tag == "forklifter")
		SteerOreintation = -1;
		
	}
	
	public void Update ()
	{

		if(!Playercar) return;

		//Screen touch raycast.
		int i = 0;
		while (i < Input.touchCount) {
			Touch touch = Input.GetTouch(i);
			Ray raytocontrolscam = ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit hit;
			if (Physics.Raycast(raytocontrolscam, out hit, 10)) {

				if(hit.collider == CamTouchColl){//Check for if the finger on the camera control.

					if(touch.phase==TouchPhase.Began){

						// Only the finger that started on the camera collider can rotate the
						// camera, so a pedal finger does not turn the view.
						FingerID = touch.fingerId;	//If the finger rays down on the CamTouchColl assign it's id.
					}

					if(FingerID==touch.fingerId && touch.phase==TouchPhase.Moved){

						NewRot += touch.deltaPosition.x*15*Time.deltaTime;	//Rotate the camera with clamp limits. 
						NewRot = Mathf.Clamp(NewRot,leftlimit,rightlimit);
						// Slerp at 5*deltaTime eases toward the target yaw instead of snapping to
						// it.
						InCarCamera.localRotation = Quaternion.Slerp(InCarCamera.localRotation, Quaternion.Euler(0,NewRot,0), 5*Time.deltaTime);
					
					}

					if((FingerID == touch.fingerId) && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)){

						// A release counts only while it is over the collider; a finger lifted
						// elsewhere keeps FingerID set.
						FingerID = -1;	//Once the finger is elaved from touchest we no longer follow the finger values.
					}

				}
			}
			i++;
		}

		//Tumbles the steer wheel accordingly to vehicle driving cirlce.
		var steerrot = Quaternion.Euler (45, 270, -(wheelcollider.steerAngle*10*SteerOreintation));
		SteerWheel.localRotation = Quaternion.Slerp (SteerWheel.localRotation, steerrot, 5 * Time.deltaTime);

		//Speedometer keeps things real.
		Speedangle = Mathf.Abs(Playercar.velocity.magnitude*15);
		var speedrot = Quaternion.Euler(35,270,-Speedangle);
		SpeedNeedle.localRotation = Quaternion.Slerp(SpeedNeedle.localRotation, speedrot, 5*Time.deltaTime);

		//We created a rev need artificially here, you can use values you need for native engine sound, it gonna be hard math, you'll figure it out ;).
		Revangle = Mathf.Abs(Playercar.velocity.magnitude *50);	//I'm goona use rigidvelocity you can use wheelcollider rpm for this also.
		// The rev needle reaches its 200 degree limit at 4 m/s, because it moves 50 degrees per
		// m/s.
		Revangle = Mathf.Clamp(Revangle, 0, 200);				//Clamp it to max needle rotation point.

		var revrot = Quaternion.Euler(35,270,-Revangle);
		RevNeedle.localRotation = Quaternion.Slerp(RevNeedle.localRotation, revrot, 5*Time.deltaTime);
	}
}
