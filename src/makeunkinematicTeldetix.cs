/*
 * On Start, makes the assigned Rigidbody non-kinematic, so physics simulation moves it.
 */
using UnityEngine;

[System.Serializable]
public class makeunkinematicTeldetix : MonoBehaviour {

	public Rigidbody RigidBody;

	public void Start () {
		
		RigidBody.isKinematic = false;
	}
}
