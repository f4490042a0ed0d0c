/*
 * Puts the first child back at this object's origin each time the object is enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class SetThumbPos5 : MonoBehaviour
{
    public virtual void OnEnable()
    {
        transform.GetChild(0).localPosition = Vector3.zero;
    }

    public virtual void Main()
    {
    }
}
