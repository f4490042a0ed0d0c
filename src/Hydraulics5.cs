/*
 * Each physics step, turns the cylinder holder toward a target object and moves the shaft onto
 * that target, so the pair tracks it.
 */
using UnityEngine;
using System;

[Serializable]
public class Hydraulics5 : MonoBehaviour {


	public Transform HydraulicHolder;
	public Transform HydraulicShaft;
	public Transform HydraulicShaftPosObj;

	private Vector3 holdpos;



	void Start () {
		holdpos=HydraulicHolder.position;

	}

	
	void FixedUpdate () {
		HydraulicHolder.LookAt (HydraulicShaftPosObj);
		HydraulicShaft.position=HydraulicShaftPosObj.position;

	}
}
