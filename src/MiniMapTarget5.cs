using UnityEngine;

[System.Serializable]
public class MiniMapTarget5 : MonoBehaviour
{
	public MiniMap5 MiniMapScript;									//Assign the MiniMap5 Script.

	public void  OnBecameVisible (){								//Is target in camera perception?

		MiniMapScript.InCameraRange(true);

	}

	public void  OnBecameInvisible (){								//Not in camera perception.

		MiniMapScript.InCameraRange(false);

	}

}
