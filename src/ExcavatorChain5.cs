/*
 * Scrolls the track textures with the vehicle's motion. Each physics step adds the signed forward
 * travel to a shared offset. The steer angle's sign picks which side's inner and outer materials
 * get the offset, and the outer ones get it negated.
 */
using UnityEngine;
using System;


[Serializable]
public class ExcavatorChain5 : MonoBehaviour {

	public Renderer[] BothInnerTextures;
	public Renderer[] BothOuterTextures;
	private Material[] BothInnerTexturesMat;
	private Material[] BothOuterTexturesMat;

	
	private Vector2 ChainSpeed;
	public Rigidbody CarRigidBody;
	public Transform CarTransform;
	public WheelCollider AnyWheel;
	


	void Start(){

		// Each array needs at least two renderers. Start must run before FixedUpdate reads these
		// materials.
		BothInnerTexturesMat = new Material[2]{BothInnerTextures[0].material, BothInnerTextures[1].material};
		BothOuterTexturesMat = new Material[2]{BothOuterTextures[0].material, BothOuterTextures[1].material};
	
	}



	void FixedUpdate(){	
		
		// Track Texture Offset
		Vector3 localCarVelocity =CarTransform.InverseTransformDirection (Vector3.Normalize(CarRigidBody.velocity));	
		// Speed times the z of the local, normalized direction gives the signed forward distance.
		// For example, at 4 m/s straight backward for 0.02 s, 4 × -1 × 0.02 subtracts 0.08.
		ChainSpeed.y += CarRigidBody.velocity.magnitude*(localCarVelocity.z)*Time.deltaTime; // multiply sign by deltavector.z which comes from inversetransformdirection

		// While steering, only one side is updated, and the other side keeps its last offset.
		if (AnyWheel.steerAngle>0){
			BothInnerTexturesMat[0].SetTextureOffset("_MainTex",ChainSpeed);
			BothOuterTexturesMat[0].SetTextureOffset("_MainTex",-ChainSpeed);
		}else if(AnyWheel.steerAngle<0){
			BothInnerTexturesMat[1].SetTextureOffset("_MainTex",ChainSpeed);
			BothOuterTexturesMat[1].SetTextureOffset("_MainTex",-ChainSpeed);	
		}else if(AnyWheel.steerAngle==0){
			for (int i=0, j= BothInnerTexturesMat.Length; i<j; i++)
			BothInnerTexturesMat[i].SetTextureOffset("_MainTex",ChainSpeed);
            for (int i=0, j= BothOuterTexturesMat.Length; i<j; i++)
			BothOuterTexturesMat[i].SetTextureOffset("_MainTex",-ChainSpeed);
		}


	}

}
