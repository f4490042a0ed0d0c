using UnityEngine;

[System.Serializable]
public class Trailer5 : MonoBehaviour
{
	public WheelCollider[] ColliderWheels;		//Assing the trailer wheel colliders here.

	public Transform[] VisualWheels;			//Assign the trailer wheel visular versions of the wheel colliders here.

	
	private Vector3 VisualWheelsPos;			//Place Holders for wheel positions.

	private Quaternion VisualWheelsRot;			//Place Holders for wheel acual rotations.


	private float ArrayLength;					//To make prefabs size free and make this scrpt work for tons of things.
	
	
	public void OnEnable (){

		// The count is read once on enable, so wheels added later are ignored until the component
		// is re-enabled.
		ArrayLength = ColliderWheels.Length;//To arrange the other transforms equally.
	}
	
	public void FixedUpdate (){

		//Regularly update the wheelcolliders positions to their visulars for a smoother wheel rotation.
		for (int H = 0; H < ArrayLength; H++){

			ColliderWheels[H].GetWorldPose(out VisualWheelsPos, out VisualWheelsRot);//Unity's internal function

			VisualWheels[H].position = VisualWheelsPos;//Positions are stored here and rotations below.	
			VisualWheels[H].rotation = VisualWheelsRot;

		}
	}
}
