/*
 * Swings a barrier open while tagged vehicles or trailers are inside its trigger, and swings it
 * back once as many have left as entered. The entry and exit counts decide when to close. The
 * opening and closing flags let each coroutine stop the other, because each loop runs only while
 * its own flag stays set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Barrier5 : MonoBehaviour
{
    public Transform barrier;

    public Vector3 direction;

    public float speed = 40f;

    private bool opening;

    private bool closing;

    /// <summary>
    /// EnterCount and ExitCount only ever grow; the barrier closes whenever they become equal, for
    /// example after two entries and two exits.
    /// </summary>
    private int EnterCount;

    private int ExitCount;

    public virtual void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "veichle"
            || coll.gameObject.tag == "trailer")
        {
            EnterCount++;
            // The open pose is the negated direction angles, applied in the barrier's local space.
            StartCoroutine_Auto(openit(Quaternion.Euler(-direction)));
        }
    }

    public virtual void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.tag == "veichle"
            || coll.gameObject.tag == "trailer")
        {
            ExitCount++;
            if (EnterCount == ExitCount)
                StartCoroutine_Auto(closeit(Quaternion.Euler(Vector3.zero)));
        }
    }

    public virtual IEnumerator closeit(Quaternion rot)
    {
        if (closing)
            yield break;
        // Clearing opening ends any running openit loop on its next frame, so the latest request
        // takes over the barrier.
        opening = false;
        closing = true;
        while (closing)
        {
            // RotateTowards turns at most speed times deltaTime degrees per frame, for example 40
            // × 0.02 = 0.8 degrees. The loop ends only when openit clears closing, so until then
            // it keeps aiming at rot every frame.
            barrier.localRotation = Quaternion.RotateTowards(barrier.localRotation, rot, speed * Time.deltaTime);
            //until barrier closes
            yield return null;
        }
        closing = false;
    }

    public virtual IEnumerator openit(Quaternion rot)
    {
        if (opening)
            yield break;
        closing = false;
        opening = true;
        while (opening)
        {
            barrier.localRotation = Quaternion.RotateTowards(barrier.localRotation, rot, speed * Time.deltaTime);
            //until barrier opens
            yield return null;
        }
        opening = false;
    }

    public virtual void Main()
    {
    }
}
