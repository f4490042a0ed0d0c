using UnityEngine;

/// <summary>
/// The load area of a slab-loading task. Once NeedCollisions objects tagged TagToCheck are inside
/// and no LoaderCheckCollider5 holds TaskCanFinish back, it sends "LastBitDone" to the task, once.
/// </summary>
[System.Serializable]
public class TaskCompSlabs5 : MonoBehaviour
{
	public GameObject ConnectedTask;
	public string TagToCheck;
	public int NeedCollisions;
	public bool TaskCanFinish = true;			//Set false by a check collider while a pallet is on it.

	private int CollisionCount;
	private bool Done;

	public void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag == TagToCheck)
			CollisionCount++;
	}

	public void OnTriggerExit(Collider coll)
	{
		if (coll.gameObject.tag == TagToCheck)
			CollisionCount--;
	}

	public void Update()
	{
		if (!Done && TaskCanFinish && CollisionCount >= NeedCollisions)
		{
			Done = true;
			ConnectedTask.SendMessage("LastBitDone");
		}
	}
}
