using UnityEngine;

[System.Serializable]
public class MiniMapFreeMode5 : MonoBehaviour
{
	public Camera controlscam;								//Assign the ControlsCam (Assign for SkidMark System).

	public MainCamera5 maincamscript;						//Assign MainCamera Script for C# (Assign for UI).

	public Transform PlayerCar;								//Assign the MainCar (Assign for MiniMap).

	public Camera minicam;									//Assign the Minicamera.

	public Transform minicamT;								//Assign the Minicamera Transform.

	public GameObject minicamcollobj;						//Assign the Minicamera collider object here.

	public Collider minicamcollobjcoll;						//Assign the Minicamera collider here.

	public Transform minicamcollobjT;						//Assign the Minicamera collider object Transform here.

	public GameObject minicammask;							//Assign the Minicamera Mask here.

	public GameObject minicamoutline;						//Assign the Minicamera outline here.

	public GameObject minicamborderline;					//Assign the Minicamera border which suppose to be a one pixel line.

	private Rect savedrect;									//Initial rectangle values of the MiniMap.

	private float savedsize;								//Initial orthographic size of the MiniMap.

	private bool fullscreen;								//Boolean for MiniMap full screen.

	public GameObject closebuttonGO;						//Assign close button game object here.

	public Transform closebuttonT;							//Assign close button transform here.

	public Collider closebuttoncoll;						//Assign close button collider here.

	public Transform[] InCarIconParents;					//Assign the MiniMap icons parent objects here.

	public Transform[] InCarIconChilds;						//Assign the MiniMap icons child objects here.

	public Transform[] TargetIconsT;						//Assign the certain game objects which suppose to be on the MiniMap here.

	private Vector3[] TargetIconsPos;						//MiniMap targets position values stored.

	private float[] distance;								//Distances to the target, not using this feature yet!

	private int Total;										//Total number of target icons.

	public bool[]CamCanSee;									//True or false for in MiniMap camera perception.

	/// <summary>
	/// Start must run before any target calls InCameraRange, since CamCanSee and the index each
	/// target reports are set up here.
	/// </summary>
	public void  Start (){

		CamCanSee = new bool[TargetIconsT.Length];

		for (var i = 0; i<TargetIconsT.Length; i++) 
		TargetIconsT[i].GetComponent<MiniMapTargetFreeMode5>().AssignIndex(i);	//Assign the icons index numbers.

		// Total comes from InCarIconParents, so TargetIconsT and InCarIconChilds need at least
		// that many entries or the loops below go out of range.
		Total = InCarIconParents.Length;

		distance = new float[Total];

		TargetIconsPos = new Vector3[Total];

	    // Target positions are captured once; targets that move later still show at their starting
	    // spot.
	    for (var i = 0; i<Total; i++) TargetIconsPos[i] = TargetIconsT[i].position;

		//Not powerful Minimap, you can make a powerful version using Create Render Texture you know!, but not here ;)
		float height = 0.333f;
		// The map is square in pixels: a third of the screen height wide and tall. On 1920x1080,
		// width is 360 px and aspect is 360/1920 = 0.1875 of the viewport.
		float width = (Screen.height * height);
		float aspect = (width / Screen.width);

		//Change x and y values relative to where you want to place your map.
		float x = (0.99f - aspect);
		// Subtracting the size from 0.99 pins the map's top-right corner 1% in from the screen
		// edge.
		float y = (0.99f - height);

		//Set the rectangle coordinates.	
		minicam.rect = new Rect(x, y, aspect, height);

		//Store the rectangle values for future use.
		savedsize = minicam.orthographicSize;
		// The small rect and size are saved so the close button can restore them exactly.
		savedrect = minicam.rect;

		// Only x and y are replaced, so the collider keeps its depth from the controls camera and
		// lines up with the minimap's centre on screen.
		Vector3 temp = controlscam.WorldToViewportPoint(minicamcollobjT.position);
	    temp.x = minicam.rect.center.x;
	    temp.y = minicam.rect.center.y;
	   
	    minicamcollobjT.position = controlscam.ViewportToWorldPoint(temp);
	}

	public void  Update(){

		if(!PlayerCar) return;

		//Checking for MiNimap showed up to get fullscreen status. 
		//Screen touch raycasts.
		int i = 0;
		while (i < Input.touchCount) {

			Touch touch = Input.GetTouch(i);

			Ray raytocontrolscam = controlscam.ScreenPointToRay(touch.position);

			RaycastHit hit;

			// Rays reach only 10 units, so the touch colliders must sit within that distance of
			// the controls camera.
			if (Physics.Raycast(raytocontrolscam, out hit, 10)) {

				if(touch.phase==TouchPhase.Began){
					
					if(!fullscreen){
					
						// Opening happens only on a touch that begins on the minimap collider
						// while it is small.
						if(hit.collider==minicamcollobjcoll){

							maincamscript.minimapfing = true; //Tell the mainscript that we are touching minimap.

							//Deactivate Mask and outline, activate borderline.
							minicammask.SetActive(false);
							minicamoutline.SetActive(false);
							minicamborderline.SetActive(true);

							//Get rect values, approximately filled screen, change it for you need.
							minicam.rect = new Rect(0.05f, 0.05f ,0.9f, 0.9f);

							//Change minicamera for new settings.
							minicam.clearFlags = CameraClearFlags.Color;	//Just for visibulity sake, looks good to enable this flag.
							minicam.orthographicSize = 75;					//Zoom out, again approximate size on the Screen, change accordingly. 

							// The small-map collider is turned off so the same touch area cannot
							// reopen the map while it is fullscreen.
							minicamcollobj.SetActive(false);				//Disable collider object.

							closebuttonGO.SetActive(true);					//Enable close button to free the screen.

							//Position the close button.
							Vector3 temp = controlscam.WorldToViewportPoint(closebuttonT.position);
			
								// The button is placed just inside the top-right corner of the
								// enlarged rect, at 0.925 by 0.9 in viewport units.
								temp.x = minicam.rect.max.x - 0.025f;		//Replicating world position to new screen position. 
								temp.y = minicam.rect.max.y - 0.05f;			

								closebuttonT.position = controlscam.ViewportToWorldPoint(temp);

							//Bring the target icons to center.
							for (int j = 0; j < Total; j++)
							InCarIconChilds[j].localPosition = TargetIconsPos[j];

							// Setting this last means the else branch cannot close the map on the
							// same touch that opened it.
							fullscreen = true;
						}
				   }else if(fullscreen && hit.collider == closebuttoncoll){

						// Closing reverses every change made on opening; any new change there
						// needs a matching undo here.
						minicam.rect = savedrect;									//Get back initial rectangle values.

						minicam.orthographicSize = savedsize;						//Get back initial orthographic size.

						minicam.clearFlags = CameraClearFlags.Depth;				//Set the clear flags.

						minicammask.SetActive(true);								//Activate mask.

						minicamoutline.SetActive(true);								//Activate outline.

						minicamborderline.SetActive(false);							//Deactivate borderline.

						minicamcollobj.SetActive(true);								//Reactivate collider.

						closebuttonGO.SetActive(false);								//Deactivate close button.

						maincamscript.minimapfing = false;							//Tell the main script that we are no longer touching minimap.

						fullscreen = false;											//MiniMap is no longer fullscreen.
					}
				}
			}
			i++;
		}

		//Main code starts here
		//Condition for not fullscreen
		if(!fullscreen){
			//Place the minicamera on the car, adjust the values as you want.
			Vector3 campos = minicamT.position;
			// Only x and z follow the car, so the camera's height and zoom stay fixed.
			campos.x = PlayerCar.position.x;//PlayerCar is the MainCar, it suppose to be son of Projeciton Plane with Border.
			campos.z = PlayerCar.position.z;
			minicamT.position = campos;

			// The map turns with the car's heading and keeps its own tilt.
			minicamT.eulerAngles = new Vector3(minicamT.eulerAngles.x, PlayerCar.eulerAngles.y, minicamT.eulerAngles.z);

			//Target icons and transform stuff.
			for (int n = 0; n < InCarIconParents.Length; n++) {
				// Targets in view are handled by InCameraRange; only off-screen targets get an
				// arrow-style icon that points toward them.
				if(!CamCanSee[n]){

					InCarIconParents[n].LookAt(TargetIconsT[n]);

					// The icon sits 35 units along the parent's facing, which keeps it near the
					// map edge.
					InCarIconChilds[n].localPosition = new Vector3(0f, 0, 35f);//35 b/f target icons instantiates to close to the edge when close to an object.	
				}
			}

		}else if(fullscreen && Input.touchCount == 1){
	
			Touch pantouch = Input.GetTouch(0);

			if (pantouch.phase == TouchPhase.Moved){
				
				// The pan scales with frame time, so a swipe moves the map about the same distance
				// at any frame rate.
				float speed_Pan = 20f*Time.deltaTime;
				
				minicamT.Translate(-pantouch.deltaPosition.x*speed_Pan, -pantouch.deltaPosition.y*speed_Pan, 0);
				
				Vector3 panpos = minicamT.position;
				// The pan is clamped to fixed world bounds, so these numbers must match the extent
				// of the map.
				panpos.x = Mathf.Clamp(panpos.x, -215, 215);	//These values your gonna ajust according to map size.
				panpos.z = Mathf.Clamp(panpos.z, -195, 65);
				minicamT.position = panpos;
			}
		}
	}

	/// <summary>
	/// Visible targets get their icon unparented and placed at the target's stored position; hidden
	/// ones go back to their pointing parent.
	/// </summary>
	public void InCameraRange(bool CanBeSeen, int Selected){//Perception check.

		if (CanBeSeen) {

			CamCanSee[Selected] = true;
			
			InCarIconChilds[Selected].parent = null;

			InCarIconChilds[Selected].position = TargetIconsPos[Selected];

		}else if(!CanBeSeen){

			CamCanSee[Selected] = false;

			// The null check guards against the icon having been destroyed, for example during
			// scene teardown.
			if(InCarIconChilds[Selected])
			InCarIconChilds[Selected].parent = InCarIconParents[Selected];
		}
	}
}
