/*
 * Toggles between a main camera object and a car-interior object when a touch begins on this
 * object's collider, and saves the choice under the "Camera" preference. AssignValues must be
 * called first: it supplies the objects and the controls camera, without which Update returns
 * early. Disabling restores the main view.
 */
using UnityEngine;
using System;

[Serializable]
public class SwitchCamButton5 : MonoBehaviour
{	
	
	private Collider ThisButtColl;
	private Camera ControlsCam;
	private GameObject MainCam;
	private GameObject CarInterior;
	private MeshRenderer EnabDisabMesh;

	private bool MainCamActive=true;
	
	

	public void Start(){
		
		ThisButtColl = gameObject.GetComponent<Collider>();
		
	}
	
	
	
	public void Update(){
		
			if (!ControlsCam)
				return;

		


		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);

			Ray ray = ControlsCam.ScreenPointToRay (touch.position);	
			RaycastHit hit = new RaycastHit ();

			// A touch toggles only if it began this frame and its 10-unit ray hits this button.
			// Several such touches in one frame toggle once each.
			if (Physics.Raycast (ray, out hit, 10) && (touch.phase == TouchPhase.Began) && (hit.collider == ThisButtColl)) {
				if (MainCamActive)
					SwitchCameras (0);
				else if (!(MainCamActive))
					SwitchCameras (1);
				
				
			}
		}
				
		}


	public void SwitchCameras(int CamID){
		if (CamID==0){
			MainCam.SetActive (false);
			CarInterior.SetActive (true);
			if (EnabDisabMesh!=null)
				EnabDisabMesh.enabled=false;

			PlayerPrefs.SetInt("Camera",1);
			MainCamActive=false;
		}  else if (CamID==1){
			CarInterior.SetActive(false);
			if (EnabDisabMesh!=null)
				EnabDisabMesh.enabled=true;

			MainCam.SetActive(true);
			PlayerPrefs.SetInt("Camera",0);
			MainCamActive=true;
		}

	}

	public void AssignValues(GameObject maincam,GameObject carinterior, MeshRenderer enabdisabmesh, Camera controlscam){
		MainCam=maincam;
		CarInterior=carinterior;
		if (enabdisabmesh)
			EnabDisabMesh=enabdisabmesh;

		ControlsCam=controlscam;

		// A saved value of 0, or no saved value, selects the main view through ID 1, and 1 selects
		// the interior through ID 0. Any other value leaves both objects as they are.
		if (PlayerPrefs.GetInt("Camera",0) == 0)
			SwitchCameras (1);
		else if (PlayerPrefs.GetInt("Camera",0) == 1)
			SwitchCameras(0);

	}

	public void OnDisable(){
		if (!(MainCamActive)){
			CarInterior.SetActive(false);
			if (EnabDisabMesh!=null)
				EnabDisabMesh.enabled=true;
			
			MainCam.SetActive(true);

			PlayerPrefs.Save ();
		}

		CarInterior=null;
		EnabDisabMesh=null;
		
	}
	
		
}
