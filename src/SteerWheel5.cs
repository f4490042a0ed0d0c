/*
 * Turns a touch-dragged on-screen steering wheel into a wheel angle. Update follows the finger
 * that began on the wheel and adds the change in its angle around the wheel's screen centre to
 * finalangle, clamped to plus or minus 360 degrees. It rotates the graphic to match and spins it
 * back to zero after release. FixedUpdate scales finalangle by MaxSteerAngle/360 and SteerOrigin,
 * so a full turn gives about the maximum wheel angle.
 */
using System;
using UnityEngine;

[Serializable]
public class SteerWheel5 : MonoBehaviour
{
    public Transform SteerWheel;

    public Collider SteerWheelColl;

    /// <summary>
    /// The wheel's centre in screen pixels; DoCalculations recomputes it if the wheel moves.
    /// </summary>
    private Vector2 pivotpoint;

    private float angle;

    private float angle1;

    private float angle2;

    /// <summary>
    /// Whole degrees of wheel rotation, from -360 to 360, which drive both the graphic and the
    /// wheel steering.
    /// </summary>
    private int finalangle;

    private Vector2 touchpos;

    private Vector2 dir;

    private bool returning;

    private int fingerid = -1;

    public Camera ControlsCam;

    public MainCamera5 maincamscript;

    public WheelCollider[] WheelsToSteer;

    private float MaxSteerAngle;

    private float SteerOrigin = 1;

    public virtual void Start()
    {
        pivotpoint = ControlsCam.WorldToScreenPoint(SteerWheelColl.bounds.center);
    }

    public virtual void Update()
    {
        if (!WheelsToSteer[0])
            return;
        //Rotating the steering wheeling
        SteerWheel.eulerAngles = new Vector3(0, 0, finalangle);
        //returning the rotation with impact
        if (returning)
            finalangle = (int)Mathf.MoveTowards(finalangle, 0, Time.deltaTime * 250);
        //use for loops to find the touches which is connected to control this gameobject	
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            touchpos = touch.position;
            Ray ray = ControlsCam.ScreenPointToRay(touchpos);
            RaycastHit hit = default(RaycastHit);
            if (Physics.Raycast(ray, out hit, 10f))
                if (hit.collider == SteerWheelColl)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        maincamscript.steertouched = true;
                        returning = false;
                        fingerid = touch.fingerId;
                        //start calculations for calculating finalangle
                        dir = touchpos - pivotpoint;
                        // Atan2(x, y) measures clockwise from screen up, and Mathf.Rad2Deg converts
                        // radians to degrees. The result is then brought into the range 0 to 360.
                        angle = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
                        // Atan2 gives -180 to 180; adding 360 to negatives maps, for example, -90
                        // to 270.
                        if (!(angle >= 0))
                            angle += 360;
                        angle1 = angle;
                    }
                    if (touch.phase == TouchPhase.Moved && fingerid == touch.fingerId)
                    {
                        //calculations for finalangle
                        //if touch phase is moving get the angle and then get the difference with angle1
                        returning = false;
                        dir = touchpos - pivotpoint;
                        angle = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
                        if (!(angle >= 0))
                            angle += 360;
                        // The change since last frame is wrapped into -180 to 180 so that passing
                        // straight up is not read as a full turn: 350 to 10 gives -340, then +360
                        // = 20.
                        angle2 = angle - angle1;
                        if (!(angle2 <= 180f))
                            angle2 -= 360f;
                        if (!(angle2 >= -180f))
                            angle2 += 360f;
                        // The cast drops the fractional degrees of each step.
                        finalangle = (int)(finalangle + angle2);
                        angle1 = angle;
                        finalangle = Mathf.Clamp(finalangle, -360, 360);
                    }
                }
            // Lifting the holding finger anywhere starts the return to centre.
            if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                if (fingerid == touch.fingerId)
                {
                    returning = true;
                    fingerid = -1;
                    maincamscript.steertouched = false;
                }
        }
    }

    //setting the appropriate steer angle
    public virtual void FixedUpdate()
    {
        if (!WheelsToSteer[0])
            return;
        for (int i = 0; i < WheelsToSteer.Length; i++)
            WheelsToSteer[i].steerAngle = finalangle * MaxSteerAngle * SteerOrigin;
    }

    public virtual void changewheel(WheelCollider[] wheels)
    {
        WheelsToSteer = new WheelCollider[2];
        WheelsToSteer[0] = wheels[0];
        WheelsToSteer[1] = wheels[1];
        MaxSteerAngle = int.Parse(WheelsToSteer[0].tag);
        SteerOrigin = int.Parse(WheelsToSteer[1].tag);
        // Converts the maximum angle into degrees per degree of wheel rotation, rounded to three
        // decimals: 30/360 becomes 0.083, so a full 360 turn gives 29.88 degrees.
        MaxSteerAngle = Mathf.Round(MaxSteerAngle / 360 * 1000) / 1000;
    }

    //get required variables
    public virtual void DoCalculations()
    {
        // This uses this object's own collider, not SteerWheelColl, and the z of the centre is
        // dropped.
        Vector2 SteerWheelcenter = gameObject.GetComponent<Collider>().bounds.center;
        pivotpoint = ControlsCam.WorldToScreenPoint(SteerWheelcenter);
    }

    public virtual void Main()
    {
    }
}
