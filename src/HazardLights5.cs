using UnityEngine;
using System.Collections;

[System.Serializable]
public class HazardLights5 : MonoBehaviour
{
	public GameObject IndicatorsObject;				//Assing the indicatorslights object here.

	private float TimeInterval = 0.7f;				//Time between repetition, flashing it is.

	public void  Start (){

		// The coroutine is started by name, so it can be stopped by name with StopCoroutine.
		StartCoroutine("OnAndOff");
	}
	
	public IEnumerator OnAndOff ()	//Coroutine for lights activatation and deactivates according to time interval.
	{
		while (true)
		{
			IndicatorsObject.SetActive(true);

			yield return new WaitForSeconds(TimeInterval);

			IndicatorsObject.SetActive(false);

			yield return new WaitForSeconds(TimeInterval);

		}
	}
}
