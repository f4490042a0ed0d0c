using UnityEngine;
using System.Collections;

/// <summary>
/// The trigger at a car task's destination, the "TaskComVehicle" child of the CarTask5 object: the
/// vehicle inside it shows the next-task button, and a tap on that button runs DoWork().
/// </summary>
[System.Serializable]
public class TaskCompVeichle5 : MonoBehaviour
{
	public CarTask5 CarTaskScript;
	public string TagToCheck = "veichle";

	public void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag == TagToCheck)
			CarTaskScript.NextTaskButt.SetActive(true);
	}

	public void OnTriggerExit(Collider coll)
	{
		if (coll.gameObject.tag == TagToCheck)
			CarTaskScript.NextTaskButt.SetActive(false);
	}

	public IEnumerator DoWork()
	{
		CarTaskScript.LastBitDone();
		yield break;
	}
}
