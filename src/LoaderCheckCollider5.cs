using UnityEngine;
/// <summary>
/// object to assist in the total slab loading activity, after comletion - check for any pallet if not at place or collider the object
/// then doesnt get compelte - because it has collider on its side  = disabling the next turn's completion
/// </summary>
[System.Serializable]
public class LoaderCheckCollider5 : MonoBehaviour
{
    public TaskCompSlabs5 TaskCompSlabScript;
    public string TagToCheck;
    /// <summary>
    /// when trigger is entered - set the value to false, so the task completion doesnt sets the next job arrow marker
    /// </summary>
    /// <param name="coll"></param>
    public void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.tag == TagToCheck)
        TaskCompSlabScript.TaskCanFinish = false;
    }
    /// <summary>
    /// when trigger is exited - either of these trigger to occur
    /// re set the value of
    /// </summary>
    /// <param name="coll"></param>
    public void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.tag == TagToCheck)
            TaskCompSlabScript.TaskCanFinish = true;
    }
}
