/*
 * Each physics step, moves this transform onto the followed transform's world position.
 */
using UnityEngine;
using System;

[Serializable]
public class FollowPosition5 : MonoBehaviour {
	
	public Transform mytransform;
	public Transform PositionToFollow;

	
	void FixedUpdate () {
		mytransform.position = PositionToFollow.position;
	
	}
}
