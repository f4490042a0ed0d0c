/*
 * Lets a slab fall once a vehicle hits it, and spawns a short-lived effect at the slab whenever
 * something tagged "pow" hits it.
 */
using System;
using UnityEngine;

[Serializable]
public class BrokenSlab5 : MonoBehaviour
{
    private Rigidbody ThisRB;

    private Transform ThisTransform;

    public GameObject SlabDropEffect;

    private GameObject SlabDropEffectObject;

    public virtual void Start()
    {
        ThisRB = (Rigidbody)gameObject.GetComponent(typeof(Rigidbody));
        ThisTransform = transform;
    }

    public virtual void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "veichle")
        {
            // The slab stays kinematic until a vehicle collision hands it to physics; the null
            // check covers a slab that has no Rigidbody.
            if (ThisRB != null)
                ThisRB.isKinematic = false;
        }
        else if (coll.gameObject.tag == "pow")
        {
            SlabDropEffectObject = UnityEngine.Object.Instantiate(SlabDropEffect, ThisTransform.position, Quaternion.identity);
            // Each pow hit spawns a new effect that is destroyed after 2 seconds; the field keeps
            // only the latest one.
            UnityEngine.Object.Destroy(SlabDropEffectObject, 2f);
        }
    }

    public virtual void Main()
    {
    }
}
