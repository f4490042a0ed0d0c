using UnityEngine;
using System;

[Serializable]

public class MiniMap5 : MonoBehaviour {
	
	public Camera controlscam;
	public MainCamera5 maincamscript;
	private Transform PlayerCar;
	
	public Camera minicam;
	public Transform minicamT;
	public GameObject minicamcollobj;
	public Collider minicamcollobjcoll;
	public Transform minicamcollobjT;
	public GameObject minicammask;
	public GameObject minicamoutline;
	public GameObject minicamborderline;
	private Rect savedrect;
	private float savedsize;
	private bool fullscreen;
	private float distance;
	
	public GameObject closebuttonGO;
	public Transform closebuttonT;
	public Collider closebuttoncoll;
	
	private Transform TargetIcon;
	private Vector3 TargetIconPos;
	private Transform InCarIconParent;
	private Transform InCarIconChild;
	
	private bool CamCanSee;


	public void Start (){
		
		float width=((Screen.height)*0.333F);
		float aspect = ((width)/(Screen.width));
		float x =(0.99F-(aspect));
		float y =(0.99F-(0.333F));
		
		
		minicam.rect=new Rect (x,y,aspect,0.333F);
		savedsize=(minicam.orthographicSize);
		savedrect=(minicam.rect);
		
		Vector3 pos=(controlscam.WorldToViewportPoint(minicamcollobjT.position));
		pos.x=(minicam.rect.center.x);
		pos.y=(minicam.rect.center.y);
		minicamcollobjT.position=(controlscam.ViewportToWorldPoint(pos));
		

		
		
	}
	
	
	
	public void Update () {
		if (!PlayerCar)
			return;
		
		
#if UNITY_ANDROID
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			Ray ray = controlscam.ScreenPointToRay (touch.position);		
			RaycastHit hit = new RaycastHit ();
			
			if (Physics.Raycast (ray, out hit, 10) && (touch.phase == TouchPhase.Began))
			{
				if (!(fullscreen)){
					if (hit.collider == minicamcollobjcoll) {
						
						maincamscript.minimapfing=true;
						minicammask.SetActive(false);
						minicamoutline.SetActive(false);
						minicamborderline.SetActive(true);
						minicam.rect=new Rect (0.05F,0.05F,0.9F,0.9F);
						minicam.clearFlags=CameraClearFlags.SolidColor;
						minicam.orthographicSize=75;
						minicamcollobj.SetActive(false);
						
						closebuttonGO.SetActive(true);
						
						Vector3 pos=(controlscam.WorldToViewportPoint(closebuttonT.position));
						pos.x=(minicam.rect.max.x-0.025F);
						pos.y=(minicam.rect.max.y-0.05F);
						closebuttonT.position=(controlscam.ViewportToWorldPoint(pos));
						
						InCarIconChild.localPosition=TargetIconPos;
						

						fullscreen=true;
					}
					
				} else if (fullscreen){
					if (hit.collider == closebuttoncoll){
						
						minicam.rect=(savedrect);
						minicam.orthographicSize=(savedsize);
						minicammask.SetActive(true);
						minicam.clearFlags=CameraClearFlags.Depth;
						minicamoutline.SetActive(true);
						minicamborderline.SetActive(false);
						minicamcollobj.SetActive(true);
						closebuttonGO.SetActive(false);
						maincamscript.minimapfing=false;

						fullscreen=false;
						
						
						
					}
					
				}
				
			}
			
		}
#endif

		
		if (!(fullscreen)){
			
			
			float dirx = PlayerCar.position.x;			
			minicamT.position = new Vector3 (dirx, minicamT.position.y,minicamT.position.z);
			
			float dirz = PlayerCar.position.z;
			minicamT.position = new Vector3 (minicamT.position.x, minicamT.position.y, dirz);
			minicamT.eulerAngles=new Vector3 (minicamT.eulerAngles.x,PlayerCar.eulerAngles.y,minicamT.eulerAngles.z);	
			
			
			
			if (!(CamCanSee)){
				InCarIconParent.LookAt (TargetIcon);
				InCarIconChild.localPosition= new Vector3(0,0,35);
				
			}
			
			
		} else if ((fullscreen)&&(Input.touchCount == 1)){
			Touch touchzero = Input.GetTouch (0);
			
			if (touchzero.phase == TouchPhase.Moved){
				float speed_Pan = 20*Time.deltaTime;
				minicamT.Translate(-(touchzero.deltaPosition.x)*speed_Pan ,-(touchzero.deltaPosition.y)*speed_Pan , 0);
				
				minicamT.position=new Vector3(Mathf.Clamp(minicamT.position.x,-215,215),minicamT.position.y,Mathf.Clamp(minicamT.position.z,-195,65));
				
			}
			
		}
		
		
	}
	
	
	
	public void EnableAll(Transform incariconparent, Transform incariconchild,Transform targeticon, Transform playercar){
		InCarIconParent=incariconparent;
		InCarIconChild=incariconchild;
		TargetIcon=targeticon;
		TargetIconPos=targeticon.position;
		PlayerCar=playercar;
		CamCanSee=false;
		
		InCarIconChild.parent=(InCarIconParent);
		InCarIconChild.position=Vector3.zero;
		
		
	}
	
	
	public void InCameraRange (bool CanBeSeen){
		if (CanBeSeen){
			CamCanSee=(true);
			InCarIconChild.parent=null;
			InCarIconChild.position=TargetIconPos;
		} else if (!(CanBeSeen)){
			CamCanSee=false;
			if (InCarIconChild)
				InCarIconChild.parent=InCarIconParent;
		}
	}
	
}
