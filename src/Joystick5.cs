/*
 * Turns a thumb dragged along a bar into a steering angle for two wheel colliders. Start, or
 * DoCalculations after the bar moves, caches the bar's world x range. Update follows the one
 * finger that began on the thumb, moves the thumb to that finger's x clamped to the bar, and
 * derives steervalue from the thumb's offset. FixedUpdate writes steervalue times MaxSteerAngle
 * and SteerOrigin to the wheels, and nothing steers until changewheel supplies them.
 */
using System;
using UnityEngine;

/// <summary>
/// This is a horizontal thumb joystick. steervalue runs from -1 with the thumb at the left end to
/// +1 at the right end, and is 0 at the centre, so the thumb to the right steers right.
/// </summary>
[Serializable]
public class Joystick5 : MonoBehaviour
{
    public Transform thumb;

    public Collider thumbcoll;

    private float maxleft;

    private float maxright;

    private float center;

    private float centdist;

    private float steervalue;

    public Transform bar;

    public Renderer barRenderer;

    public Camera cam;

    public MainCamera5 camerascript;

    /// <summary>
    /// -1 means no finger holds the thumb.
    /// </summary>
    private int fingerid = -1;

    private WheelCollider[] WheelsToSteer;

    private float MaxSteerAngle;

    private float SteerOrigin = 1;

    public virtual void Start()
    {
        maxleft = barRenderer.bounds.min.x;
        maxright = barRenderer.bounds.max.x;
        center = barRenderer.bounds.center.x;
        centdist = barRenderer.bounds.extents.x;
        ResetJoystick();
    }

    public virtual void ResetJoystick()
    {
        fingerid = -1;
        thumb.localPosition = Vector3.zero;
        steervalue = 0;
    }

    public virtual void Update()
    {
        // Skips all input until changewheel has set the wheels, or once the first wheel collider
        // has been destroyed.
        if (WheelsToSteer == null || !WheelsToSteer[0])
            return;
        //Use for loops to find the touch based on fingerid.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Ray ray = cam.ScreenPointToRay(touch.position);
            RaycastHit hit = default(RaycastHit);
            if (Physics.Raycast(ray, out hit, 10f))
                if (hit.collider == thumbcoll)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        camerascript.steertouched = true;
                        fingerid = touch.fingerId;
                    }
                    //Steerangle modification
                    if (touch.phase == TouchPhase.Moved && fingerid == touch.fingerId)
                    {
                        // The finger's world x is clamped to the bar's ends, so the thumb never
                        // leaves the bar.
                        float steerToSet = Mathf.Clamp(cam.ScreenToWorldPoint(touch.position).x, maxleft, maxright);
                        Vector3 thumbPos = thumb.position;
                        thumbPos.x = steerToSet;
                        thumb.position = thumbPos;
                    }
                }
            // This release check runs whether or not the ray hit, so lifting the holding finger
            // anywhere recentres the thumb.
            if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                if (fingerid == touch.fingerId)
                {
                    ResetJoystick();
                    camerascript.steertouched = false;
                }
        }
        // Example: a bar spanning x 0 to 4 has center 2 and centdist 2, so a thumb at x 3 gives
        // 0.5.
        steervalue = (thumb.position.x - center) / centdist;
    }

    public virtual void FixedUpdate()
    {
        if (WheelsToSteer == null || !WheelsToSteer[0])
            return;
        for (int i = 0; i < WheelsToSteer.Length; i++)
            WheelsToSteer[i].steerAngle = steervalue * MaxSteerAngle * SteerOrigin;
    }

    public virtual void changewheel(WheelCollider[] wheels)
    {
        WheelsToSteer = new WheelCollider[2];
        WheelsToSteer[0] = wheels[0];
        WheelsToSteer[1] = wheels[1];
        // The first wheel's tag holds the maximum steer angle and the second wheel's tag holds a
        // multiplier, both parsed as integers. int.Parse throws on a non-numeric tag, and only the
        // first two entries of wheels are used.
        MaxSteerAngle = int.Parse(WheelsToSteer[0].tag);
        SteerOrigin = int.Parse(WheelsToSteer[1].tag);
    }

    /// <summary>
    /// Call this again if the bar moves or changes size, because the cached range is in world
    /// space.
    /// </summary>
    public virtual void DoCalculations()
    {
        maxleft = barRenderer.bounds.min.x;
        maxright = barRenderer.bounds.max.x;
        center = barRenderer.bounds.center.x;
        centdist = barRenderer.bounds.extents.x;
    }

    public virtual void Main()
    {
    }
}
