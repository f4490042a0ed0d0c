using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class PosCheck_ModeMenuTrig5 : MonoBehaviour
{
	public GameObject AllPosCheckTriggers;		//Assign the "AllPosCheckTriggers" game object. Suppose to be childs of the Playercar and alone of their parent,
	
	public Transform PlayerCar; 				//so that when they are on, car will be stored exactly where there are.
	
	private Vector3 CarPos;						//Car pos. variable holder.

	private Vector3 CarRot;						//Car rotation degrees variable holder.

	private Vector3 AlternatePos;				//Alternate position they much if more than one there are stored can be called when needed.

	private bool colliding = false;				//To know our car can location is around the BACK alley.

	private string LevelName;

	public GameObject ModeMenuButt;				//Mode Menu button that will be called by this script, it will be different ones each time car get to differant checkpoints.
	
	public Renderer ModeMenuButtRend;			//Inspector renderer MeshRenderer component assign place.

	public Texture[] ButtonTextures;

	public void Start(){

		LevelName = SceneManager.GetActiveScene().name;
	}

	public void OnTriggerEnter(Collider collision){

		if(collision.gameObject.tag=="carposcheck"){

			colliding = true;							//We enter the collider, we stay here unless we leaves and make boolean false.

			// The first child of the carposcheck trigger marks the substitute spot that is saved
			// while the car is inside it.
			AlternatePos = collision.transform.GetChild(0).position;//Alternative car position is stored so that it may be stored byssetpos call when colliding is true.
			
		}else if(collision.gameObject.tag=="modetrigger"){
		
			ModeMenuButt.SetActive(true);
			
			// The trigger's name must be a whole number that is a valid index into ButtonTextures,
			// or int.Parse or the array access will throw.
			ModeMenuButtRend.material.mainTexture  = ButtonTextures[int.Parse(collision.gameObject.name)];

			// The button's tag becomes the trigger name, so that name must also exist as a tag in
			// the project.
			ModeMenuButt.tag = collision.gameObject.name;
			
		}
	}

	public void OnTriggerExit(Collider collision){

		if(collision.gameObject.tag=="modetrigger"){

			if(ModeMenuButt)
			ModeMenuButt.SetActive(false);
			
		}else if(collision.gameObject.tag=="carposcheck")
		colliding = false;//Exiting the back alley collider off course.
		
	}

	//Main code starts here.
	
	public void SetPosAndRot(){
		
		if(!colliding)
		CarPos = PlayerCar.position;//No conditions so we call the car position, then we store em' no fuzz.
		
		else if(colliding)
		CarPos = AlternatePos;//Back alley happens then we store AlternatePos.
		
		PlayerPrefs.SetFloat(LevelName+"PosX", CarPos.x);//Store the pos. values.
		
		PlayerPrefs.SetFloat(LevelName+"PosY", CarPos.y);
		
		PlayerPrefs.SetFloat(LevelName+"PosZ", CarPos.z);
		
		// Euler angles are saved in degrees, in the 0 to 360 range.
		CarRot = PlayerCar.rotation.eulerAngles;	//Store the rotation degree values as Vector3 var and rights them below so they are DEGREES, NOT QUATERNION rot5ations.

		PlayerPrefs.SetFloat(LevelName+"RotX", CarRot.x);
		
		PlayerPrefs.SetFloat(LevelName+"RotY", CarRot.y);
		
		PlayerPrefs.SetFloat(LevelName+"RotZ", CarRot.z);
		
		PlayerPrefs.Save();
	}
}
