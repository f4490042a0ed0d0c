using UnityEngine;

[System.Serializable]
public class MiniMapTargetFreeMode5 : MonoBehaviour
{
	public MiniMapFreeMode5 MiniMapScript;						//Assign the MiniMapFreeMode5 Script.

	/// <summary>
	/// This stays 0 until AssignIndex is called, so unassigned targets all report as entry 0.
	/// </summary>
	private int IndexNumber = 0;							
	
	public void  OnBecameVisible (){							//Is target in camera perception?

		MiniMapScript.InCameraRange(true, IndexNumber);

	}

	public void  OnBecameInvisible (){							//Not in camera perception.

		MiniMapScript.InCameraRange(false, IndexNumber);
	}
	public void  AssignIndex (int arrayindex){

		IndexNumber = arrayindex;
	}
}
