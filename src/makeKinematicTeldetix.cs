/*
 * On Start, makes the assigned Rigidbody kinematic, so physics no longer moves it.
 */
using UnityEngine;

[System.Serializable]
public class makeKinematicTeldetix : MonoBehaviour {

	public Rigidbody RigidBody;

	public void Start () {

		RigidBody.isKinematic = true;
	}
}
