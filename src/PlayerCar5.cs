using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerCar5 : MonoBehaviour
{
	public Rigidbody ThisRigidBody;							//Assign the Playercar’s rigidbody to this variable in the inspector. 

	public Camera ControlsCam;								//Assign the ControlsCam (Assign for SkidMark System).

	public MainCamera5 MainCamScript;						//Assign MainCamera Script for C# (Assign for UI).

	public ParticleSystem smoke;							//Assign the heavy vehicle exhaust smoke.
	
	public Transform[] Pedals;								//Buttons assigner. 										
	private int PedalsLength = 0;	

	public Collider[] PedalsColl;							//Buttons collider assigner											

	public int[] FingerIds;									//FingerIds for touches matching, in case multitouches.

	public int[] MoveTheCar;								//Moving value to add motortorque, forward negative and reverse pozitive.

	public int[] BrakeTorque;								//Brake torgue for brake force.

	public GameObject[] Lights;								//To assign respective pedal for the lights time.

	public bool[] SwitchLights;								//To turn lights on and off.

	public bool[] ThroghSmoke; 								//To through smoke for exhaust and when braked with speed. 

	public bool[] PlayRevSound;								//To throw reverse movement sound at the certain time.

	private int Selected = 0;			               
	
	public WheelCollider[]ColliderWheels;					//All wheelcolliders that are in scene are assigned to this variable.

	public Transform[] VisualWheels;						//Assign all wheel visual versions to this variable as well.

	private Vector3 VisualWheelsPos;						//Vector position holder.

	private Quaternion VisualWheelsRot;						//Quaterion rotation holder.

	private int WheelsLength = 0;
	
	private int moveCar = 0;								//Current move value that is being pressed.

	private int CurrentGear = 0;							//Current gear the vehicle can operate.	
	public float[] GearRatio;								//Gearboxes that cars can have transmission.
		
	private int GearRatioLength = 0;						//How many gears in the array.

	public float EngineTorque = 100f;						//Engine torgue force applied to wheelcollider per wheel.

	public float MaxEngineRPM = 500f;						//To change the gears on a maxrpm limit.

	public float MinEngineRPM = 100f;						//To change the gears on a minrpm limit.

	private float EngineRPM;								//Makeshift engine rpm from avarage rpm of wheels in rev.

	public bool StopOperating = true;						//Keep the inputs away from processing while drawer is opened.

	//Sound Components.	
	public AudioSource VeichleSound;

	public AudioClip VeichleSoundClip;
	
	public AudioSource EngineStartSound;
	
	public AudioSource ReverseSound;
	
	public AudioSource CollisionSound;
	
	
	private bool TaskStart = true;							//To play the engine start clip just ones.

	private float CarSpeed;									//Cars current speed.

	public void Awake (){

		// Calling this in Awake locks the car and its input until StartTheVeichle finishes.
		StopTheVeichle();									//To call car to be stable when drawer is open.
	}

	public void Start ()
	{
		PedalsLength = Pedals.Length;						//Pedals length find.

		WheelsLength = ColliderWheels.Length;		    	//Wheel lengths finder.

		GearRatioLength = GearRatio.Length;					//Lengths of the gears finder.

		//Sets the vehicle center of mass
		Vector3 com = ThisRigidBody.centerOfMass;
		com.y = -1.07f;
		// A lowered centre of mass makes the car less likely to roll. It is set again on every
		// stop and start.
		ThisRigidBody.centerOfMass = com;
		
	}

	public void Update ()
	{
		if(StopOperating) return;

		//Note that for raycast casting we don;t use projectopn plane this time, it is still there, but toching values sends to outerlimit collider which is right on top of
		//projection, it felt like easiest way to arrange for non-collided points ray casting UI control things.
		int i = 0;
		while (i < Input.touchCount) {
			Touch touch = Input.GetTouch(i);
			Ray raytocontrolscam = ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit hit;
			if (Physics.Raycast(raytocontrolscam, out hit, 10)) {

				if(touch.phase==TouchPhase.Began){

					for(int j = 0; j < PedalsLength; j++){

						// The first pedal whose collider was hit wins, and its index becomes
						// Selected.
						if (hit.collider == PedalsColl[j]){		// When and if we touch on one of the buttons, we cant on another while still controling both ofthem.
						
							MainCamScript.pedaltouched = true;

							FingerIds[j] = touch.fingerId;
														
							Pedals[j].localScale = new Vector3(0.8f,0.8f,0.8f);//A small feature to press button.

							for (int k = 0; k < ColliderWheels.Length; k++)
							ColliderWheels[k].brakeTorque = BrakeTorque[j];//Stops the vehicle here only for braking for engine force it's in FixedUpdate()	
							
							Lights[j].SetActive(SwitchLights[j]);//Brake light are turned on and brake lights are brighter in game.

							if(ThroghSmoke[j])
							StartCoroutine("smokee");

							if(PlayRevSound[j]){
							
								if(!ReverseSound.isPlaying)
								ReverseSound.Play();

							}else if(!PlayRevSound[j])
							ReverseSound.Stop();
							
							moveCar = MoveTheCar[j];

							Selected = j;

							break;

						}
					}
				}
			}
				
			// Only the finger on the last selected pedal can release it. An earlier pedal held by
			// another finger is not tracked.
			if((touch.phase==TouchPhase.Ended || touch.phase==TouchPhase.Canceled) && FingerIds[Selected]==touch.fingerId){//Ifeven one of the touch leaves
		
				MainCamScript.pedaltouched = false;
				
				FingerIds[Selected] = touch.fingerId;
				
				Pedals[Selected].localScale = new Vector3(1,1,1);
				
				for (int K = 0; K < ColliderWheels.Length; K++)
				ColliderWheels[K].brakeTorque = 0;

				// Only pedal index 2 turns its light off on release; other lights stay in their
				// set state.
				if(Selected==2){

					Lights[Selected].SetActive(false);
				}

				moveCar = 0;

			}
			i++;
		}
	}

	public void FixedUpdate(){

		if(StopOperating) return;

		CarSpeed = ThisRigidBody.velocity.magnitude; 				//Current car speed driven by realtime physics.
		
		// The drag grows with speed; at 30 m/s it reaches 1.
		ThisRigidBody.drag = CarSpeed/30;							//For extra drag.


		//We are gonna have a hard time with different vehicles drag values, to make it sooth we change the drag accordingly. 
		EngineRPM = ((ColliderWheels[0].rpm + ColliderWheels[1].rpm + ColliderWheels[2].rpm + ColliderWheels[3].rpm )/4)* GearRatio[CurrentGear];
		ShiftGears();

		// The pitch rises with speed: at 9.5 m/s it is 2.2.
		VeichleSound.pitch = 1f + (CarSpeed/9.5f)*1.2f;	//Engine speed power fine tune this number if needed.

		
		//Feed the engine torque to the playercar wheelcolliders.
		foreach (WheelCollider j in ColliderWheels)
		j.motorTorque = (EngineTorque/GearRatio[CurrentGear])*moveCar;

		//Regularly update the wheelcollider positions to their visulars for a smoother wheel rotation.
		for (int H = 0; H < WheelsLength; H++){

			ColliderWheels[H].GetWorldPose(out VisualWheelsPos, out VisualWheelsRot);//Unity's internal function

			VisualWheels[H].position = VisualWheelsPos;//Positions are stored here and rotations below.	
			VisualWheels[H].rotation = VisualWheelsRot;

		}
     }
	
	public void ShiftGears () {

		int newgear;
		//We kinda automated the wheels here for better smoothness.

		if(EngineRPM >= MaxEngineRPM){

			newgear = CurrentGear;	//If the engine's rpm cant take from the wheels we shift the gear (UP).

			for(int i = 0; i < GearRatioLength; i++){ 

				// When shifting up, the first gear whose ratio keeps wheel 0 below the maximum is
				// picked. If none qualifies, the gear stays the same.
				if(ColliderWheels[0].rpm*GearRatio[i]<MaxEngineRPM){

					newgear = i;
					break;
				}
			}

			CurrentGear = newgear;

		}else if(EngineRPM <= MinEngineRPM){

			newgear = CurrentGear;//If the engine taking power from wheels (1 or 2 point, at 0 and 1 are the same cause 0 is the fastest turn we have) we check for number of 
								//gears that can handle's wheel rev/minute and ajust the lowest rev to the engin.
			for(int j = GearRatioLength-1; j >= 0; j--){
			
				// When shifting down, the search runs from the last gear backward and picks the
				// first that keeps the RPM above the minimum.
				if(ColliderWheels[0].rpm*GearRatio[j]>MinEngineRPM){

					newgear = j;
					break;
				}
			}

			CurrentGear = newgear;

		}
	}

	//Crash sound is what it is, Crash sound!
	public void OnCollisionEnter (Collision collision){

		if(collision.collider)
		CollisionSound.PlayOneShot(CollisionSound.clip);

	}
	
	public void StopTheVeichle(){

		foreach(WheelCollider i in ColliderWheels)
		i.brakeTorque = 10000;//Stops the vehicle when the other door is open.

		StopOperating = true;//Stops the vehicle for control.

		VeichleSound.Stop();//Sounds will be turned off when the other door is open.

		ReverseSound.Stop();

		MainCamScript.menuopen = true;

		if(ThisRigidBody.velocity!=Vector3.zero)
		ThisRigidBody.velocity = Vector3.zero;//If the car was on the way by the time the other door is opened, it will stop right away.

		Vector3 com = ThisRigidBody.centerOfMass;
		com.y = -1.07f;
		ThisRigidBody.centerOfMass = com;
	}

	public IEnumerator StartTheVeichle(){

		Vector3 com = ThisRigidBody.centerOfMass;
		com.y = -1.07f;
		ThisRigidBody.centerOfMass = com;
		
		foreach(WheelCollider i in ColliderWheels)
		i.brakeTorque = 0;
		MainCamScript.menuopen = false;
		// The start sound plays only on the first start, adding a one second wait before the
		// engine loop.
		if(TaskStart){

			EngineStartSound.Play();

			yield return new WaitForSeconds(1);

			TaskStart = false;
		}

		VeichleSound.clip = VeichleSoundClip;

		if(!VeichleSound.isPlaying)
		VeichleSound.Play();

		yield return new WaitForSeconds(1);

		// Input comes back one second after the engine sound starts.
		StopOperating = false;

	}

	public IEnumerator smokee(){

		smoke.Play();
		
		yield return new WaitForSeconds(1);
		
		smoke.Stop();

	}
}
