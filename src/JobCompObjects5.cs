using UnityEngine;
using System.Collections;

/// <summary>
/// this script is to count and see task is complete, current position only to check cars in parking slots
/// </summary>
[System.Serializable]
public class JobCompObjects5 : MonoBehaviour
{
    public TaskCompObjects5 TotalObjectsCount;
    public GameObject ThisObject;
    public GameObject MessageBox, Message;
    /// <summary>
    /// Needs to be at least 1; when it is 0 the count never equals it on entry, so the slot never
    /// completes.
    /// </summary>
    public int NeedCollisions;  // how many cars have to be in this parkinhg slot task
    int CollisionCount;     // increase count of this
 
 
    public GameObject LiftSensor;                         // sensor for prolly detecting with a dolly hook, deactivte once done
    public Transform FinalParent;                         // this item sets the parent of cars or something we dont want it to vanish or something beased upon its own animation
    public void OnEnable()
    {
        if(LiftSensor)
        LiftSensor.SetActive(true);
    }

    public void OnTriggerEnter(Collider coll)
    {
        // check if this object collides with the right object
		if(coll.gameObject.tag == "liftobject")
        {
            // if the object belongs to the right type then increase the count
            CollisionCount++;
            // if it has enough of those object = then compelted if false then 
            if (CollisionCount == NeedCollisions)
                StartCoroutine(AllDone(coll.transform));
        }
    }

	public void OnTriggerExit(Collider coll)
	{
		// you dont need the other half of OnTrigger within same line
		if(coll.gameObject.tag == "liftobject")
        CollisionCount--;
	}
/// <summary>
/// when message and box is set - then show the message for a while
/// it deactivate the object once it is complete
/// </summary>
/// <returns></returns>
    
    IEnumerator AllDone(Transform collidingobject)
    {
        if(LiftSensor)
            collidingobject.GetChild(1).gameObject.SetActive(false);
        if (FinalParent)
            collidingobject.parent = FinalParent;
        // see message is full
        if (MessageBox && Message)
        {
            // set message again to show that another vehicle is required
           MessageBox.SetActive(true);
            Message.SetActive(true);
            yield return new WaitForSeconds(2);          // this message shows up for 2 seconds and then disappear
            MessageBox.SetActive(false);
            Message.SetActive(false);
        }
        // this doesnt show any message - it enables the next guiding mark and decalres this parking slot done - - and right arrow enables
        TotalObjectsCount.EnableGuideMarkBox();
            // Turning off this object also stops the running coroutine, so nothing can come after
            // this line.
            ThisObject.SetActive(false);            // declare the slot done
    }
 
}
