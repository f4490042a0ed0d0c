using UnityEngine;
using System;

[Serializable]
public class ForkLiftPow5: MonoBehaviour {

	
	public CraneSingle5 ForkLiftScript;


	void Start () {
	
	}
	
	
	void Update () {
	
	}


	/// <summary>
	/// Any collider entering the trigger stops the forklift from lowering until it leaves again.
	/// </summary>
	void OnTriggerEnter(Collider coll){
	if (coll.GetComponent<Collider>())
			ForkLiftScript.CanMoveDown=false;
	
	}

	
	void OnTriggerExit (Collider coll){
	if (coll.GetComponent<Collider>())
			ForkLiftScript.CanMoveDown=true;

	}

	
}
