/*
 * Steers two wheel colliders from the device's sideways tilt once changewheel has supplied them.
 */
using System;
using UnityEngine;

[Serializable]
public class TiltControl5 : MonoBehaviour
{
    private WheelCollider[] WheelsToSteer;

    private float MaxSteerAngle;

    private float SteerOrigin = 1;

    public virtual void FixedUpdate()
    {
        if (WheelsToSteer == null || !WheelsToSteer[0])
            return;
        //steering the wheels
        float steerangle;
        for (int i = 0; i < WheelsToSteer.Length; i++)
        {
            // At a 0.02-second step, a tilt reading of 0.2 gives 5000 × 0.2 × 0.02 = 20 degrees
            // before clamping to plus or minus MaxSteerAngle; every wheel gets the same angle.
            steerangle = 5000 * SteerOrigin * Input.acceleration.x * Time.deltaTime;
            steerangle = Mathf.Clamp(steerangle, -MaxSteerAngle, MaxSteerAngle);
            WheelsToSteer[i].steerAngle = steerangle;
        }
    }

    public virtual void changewheel(WheelCollider[] wheels)
    {
        WheelsToSteer = new WheelCollider[2];
        WheelsToSteer[0] = wheels[0];
        WheelsToSteer[1] = wheels[1];
        // The wheel tags hold the maximum angle and the multiplier as integers, and int.Parse
        // throws on anything else.
        MaxSteerAngle = int.Parse(WheelsToSteer[0].tag);
        SteerOrigin = int.Parse(WheelsToSteer[1].tag);
    }

    public virtual void Main()
    {
    }
}
