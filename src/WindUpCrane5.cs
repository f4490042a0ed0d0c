/*
 * Holding the "a" key runs three chained coroutines. First the arm bars slide to local z -0.05,
 * then the base rotation's y component moves to zero, and then the arm holder's x component moves
 * to zero. Each step moves at 0.1 per second.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]


public class WindUpCrane5 : MonoBehaviour {
	

	public Transform CraneBase;
	public Transform CraneArmHolder;
	public Transform[] ArmBars;
	private bool windingup;
	private bool windingup1;
	private bool windingup2;
	

	

	void Start(){

	}

	// Deactivation stops the chain, so the key may start a new one.
	void OnDisable(){
		windingup=false;
	}
	
	
	void Update () {

		// Holding the key starts one coroutine chain; another starts only after windupcrane2 ends.
		if (Input.GetKey ("a") && !windingup) {
			windingup=true;
			StartCoroutine (windupcrane());
		}

		}


	IEnumerator windupcrane(){

		// MoveTowards lands exactly on its target, so this exact float test does end. Only the
		// first bar's position decides when this stage finishes.
		while (!(ArmBars[0].localPosition.z==-0.05f)){

			foreach(Transform ArmBar in ArmBars){
				ArmBar.localPosition=new Vector3 (ArmBar.localPosition.x,ArmBar.localPosition.y,Mathf.MoveTowards (ArmBar.localPosition.z,-0.05f,0.1F*Time.deltaTime));
			}
			yield return null;
		}

		StartCoroutine(windupcrane1());



	}


	IEnumerator windupcrane1(){
		
		while (!(CraneBase.localRotation.y==0)){

		
			CraneBase.localRotation=new Quaternion (CraneBase.localRotation.x,Mathf.MoveTowards (CraneBase.localRotation.y,0,0.1F*Time.deltaTime),CraneBase.localRotation.z,CraneBase.localRotation.w);

			
			
			yield return null;
		}

		// Each stage starts the next one only after its own loop ends, so the three stages never
		// run at once.
		StartCoroutine (windupcrane2());


	}


	IEnumerator windupcrane2(){
		
		while (!(CraneArmHolder.localRotation.x==0)){


			CraneArmHolder.localRotation=new Quaternion ((Mathf.MoveTowards (CraneArmHolder.localRotation.x,0,0.1F*Time.deltaTime)),CraneArmHolder.localRotation.y,CraneArmHolder.localRotation.z,CraneArmHolder.localRotation.w);

		
			yield return null;
		}
		windingup=false;
	

		
		

	}

        }
