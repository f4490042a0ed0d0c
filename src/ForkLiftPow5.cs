using UnityEngine;
using System;

[Serializable]
public class ForkLiftPow5: MonoBehaviour {

	
	public CraneSingle5 ForkLiftScript;
	private int CollidersInside;


	void Start () {
	
	}
	
	
	void Update () {
	
	}


	/// <summary>
	/// Any collider entering the trigger stops the forklift from lowering until every collider inside has left again.
	/// </summary>
	void OnTriggerEnter(Collider coll){
	if (coll.GetComponent<Collider>()){
			CollidersInside++;
			ForkLiftScript.CanMoveDown=false;
	}
	
	}

	
	void OnTriggerExit (Collider coll){
	if (coll.GetComponent<Collider>() && --CollidersInside==0)
			ForkLiftScript.CanMoveDown=true;

	}

	
}
