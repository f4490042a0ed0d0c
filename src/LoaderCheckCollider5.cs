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
    private int ObjectsInside;
    /// <summary>
    /// when trigger is entered - set the value to false, so the task completion doesnt sets the next job arrow marker
    /// </summary>
    /// <param name="coll"></param>
    public void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.tag == TagToCheck)
        {
            ObjectsInside++;
            TaskCompSlabScript.TaskCanFinish = false;
        }
    }
    /// <summary>
    /// when the last tagged object inside has left the trigger - set the value back to true
    /// </summary>
    /// <param name="coll"></param>
    public void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.tag == TagToCheck && --ObjectsInside == 0)
            TaskCompSlabScript.TaskCanFinish = true;
    }
}
