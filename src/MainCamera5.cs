using UnityEngine;
using System;

[Serializable]


public class MainCamera5 : MonoBehaviour {

	public bool FreeMode;
	
	public Rigidbody targetRB;
	public Transform target;
	
	public Camera ControlsCam;
	
	public Transform maincamT;
	
	private int MinPinchZoomDist=4;
	private int MaxPinchZoomDist=10;
	
	private float x = 0.0f;
	private float y = 30.0f;
	
	private float prevDist;
	private float curDist;
	
	private float distance = 4;
	
	private Quaternion wantedrot;
	private Vector3 wantedpos;
	
	private Vector3 dirvector;

	public bool minimapfing;
	public bool steertouched;
	public bool pedaltouched;
	public bool menuopen;


	public void OnEnable () {
		if (FreeMode)
			changetarget (target,targetRB,4,false);

	}



	
	void Update () {
		if (!target||minimapfing||(menuopen))
			return;
		
#if UNITY_ANDROID
		
		if (!(steertouched)&&!(pedaltouched)){
			if (Input.touchCount == 1) 
			{
				Touch touchzero = Input.GetTouch (0);
				x += touchzero.deltaPosition.x * 15 * Time.deltaTime;
				
				if (dirvector.z<0)
				{
					y -= touchzero.deltaPosition.y * 15 * Time.deltaTime;
					y=Mathf.Clamp (y, 0, 85);
					
				} else if (dirvector.z>0)
				{
					y += touchzero.deltaPosition.y * 15 * Time.deltaTime;
					y = Mathf.Clamp (y, -85, 0);
					
				}
				
				
				
			}      
			else if (Input.touchCount == 2) 
			{
				Touch touchzero = Input.GetTouch (0);
				Touch touchone = Input.GetTouch (1);
				
				curDist = Vector2.Distance(touchzero.position, touchone.position);
				



				if (dirvector.z<0 ){
					if (curDist>prevDist)
					{
						dirvector.z+=Time.deltaTime*15;
					}  else if (curDist<prevDist)
					{
						dirvector.z-=Time.deltaTime*15;
					}
					
					dirvector.z=Mathf.Clamp (dirvector.z, -MaxPinchZoomDist, -MinPinchZoomDist);
				}
				
				else if (dirvector.z>0)
				{

					if (curDist>prevDist)
					{
						dirvector.z-=Time.deltaTime*15;
					}  else if (curDist<prevDist)
					{
						dirvector.z+=Time.deltaTime*15;
					}
					
					dirvector.z=Mathf.Clamp (dirvector.z, MinPinchZoomDist, MaxPinchZoomDist);
					
					
				}
				prevDist=curDist;
			}
		}
#endif
	}




	void FixedUpdate(){
		if (!target)
			return;
		
		//Detecei se em que direção o carro está se movendo pra inverter o vetor da câmera. Assim ela não fica tão atrás do carro que não dá pra ver pra onde ele está indo.
		Vector3 localCarVelocity =target.InverseTransformDirection (targetRB.velocity);
		
		
		if (localCarVelocity.z >=3||localCarVelocity.z <=-3) {
			if (localCarVelocity.z >=3) {
				if (dirvector.z>0){
					dirvector.z=dirvector.z*-1;
					y=Mathf.Clamp (y, -y, -y);
				}
			} else if (localCarVelocity.z <=-3){
				if (dirvector.z<0){
					dirvector.z=dirvector.z*-1;
					y=Mathf.Clamp (y, -y, -y);
				}
			}
			
			x = target.eulerAngles.y;
			
		} 
		
		wantedrot = Quaternion.Euler (y, x, 0);
		wantedpos = wantedrot * dirvector + target.position;
		
		
		
		maincamT.rotation= Quaternion.Slerp(maincamT.rotation,wantedrot,5*Time.deltaTime);
		maincamT.position = Vector3.Slerp (maincamT.position,wantedpos,5*Time.deltaTime);
		
		maincamT.LookAt(target);
		
		
	}
	
	

	public void changetarget (Transform newtarget,Rigidbody newrigidbody,float newdistance, bool fromdualmach){
		
		targetRB=newrigidbody;
		target=newtarget;
		distance=newdistance;
		
		MinPinchZoomDist=(int)(distance/2);
		MaxPinchZoomDist=(int)(distance+10);
		
		if (!fromdualmach){
			x = target.eulerAngles.y;
			y = 30;
		}
		
		
		dirvector = new Vector3 (0, 0, -distance);

		CancelAllTouches ();
		
	}


	public void CancelAllTouches (){
		minimapfing=false;
		steertouched=false ;
		pedaltouched=false ;
		menuopen=false ;
		
		}




	
}
