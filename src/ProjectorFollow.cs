/*
 * Each physics step, moves this transform over the target's x and z while keeping its own height.
 */
using UnityEngine;
using System;

[Serializable]
public class ProjectorFollow : MonoBehaviour {
	
	public Transform Target;
	public Transform ThisTransform;
	
	
	
	void Start () {
		
	}
	
	
	void FixedUpdate () {
		ThisTransform.position=new Vector3(Target.position.x,ThisTransform.position.y,Target.position.z);
		
	}
}
