/*
 * Steers with left and right touch buttons. While a button is held, steervalue ramps toward that
 * side at twice MaxSteerAngle per second, is clamped to plus or minus MaxSteerAngle, and returns
 * to zero on release. Update tracks one finger per button and shrinks a pressed button as
 * feedback. FixedUpdate applies steervalue times SteerOrigin to the wheels set by changewheel.
 */
using System;
using UnityEngine;

[Serializable]
public class SteerButtons5 : MonoBehaviour
{
    public Transform leftbutton;

    public Collider leftbuttoncoll;

    /// <summary>
    /// -1 means the left button is not held; the right finger field uses the same rule.
    /// </summary>
    private int leftfingtouch = -1;

    public Transform rightbutton;

    public Collider rightbuttoncoll;

    private int rightfingtouch = -1;

    public Camera nextcam;

    public MainCamera5 camerascript;

    private WheelCollider[] WheelsToSteer;

    private float MaxSteerAngle;

    private float steervalue;

    private float SteerOrigin = 1;

    public virtual void Start()
    {
        // Start releases both buttons and restores their full size; each call releases one side.
        reset(-1, rightfingtouch);
        reset(leftfingtouch, -1);
    }

    public virtual void Update()
    {
        if (WheelsToSteer == null || !WheelsToSteer[0])
            return;
        //finding which button is touched	
        if (leftfingtouch != -1)
            steervalue -= MaxSteerAngle * Time.deltaTime * 2;
        if (rightfingtouch != -1)
            steervalue += MaxSteerAngle * Time.deltaTime * 2;
        //esnuring the value doesnt go beyond limit
        steervalue = Mathf.Clamp(steervalue, -MaxSteerAngle, MaxSteerAngle);
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Ray ray = nextcam.ScreenPointToRay(touch.position);
            RaycastHit hit = default(RaycastHit);
            // The left button is checked first, and a beginning touch can press only one button.
            if (Physics.Raycast(ray, out hit, 10f)
                && touch.phase == TouchPhase.Began)
                if (hit.collider == leftbuttoncoll)
                {
                    leftfingtouch = touch.fingerId;
                    camerascript.steertouched = true;
                    leftbutton.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                else if (hit.collider == rightbuttoncoll)
                {
                    rightfingtouch = touch.fingerId;
                    camerascript.steertouched = true;
                    rightbutton.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
            // Releasing either finger zeroes steervalue even while the other button is held; that
            // button keeps its finger and ramps again from zero.
            if (touch.phase == TouchPhase.Ended
                || touch.phase == TouchPhase.Canceled)
                if (leftfingtouch == touch.fingerId)
                    reset(-1, rightfingtouch);
                else if (rightfingtouch == touch.fingerId)
                    reset(leftfingtouch, -1);
        }
    }

    //setting the aprropriate steer angle
    public virtual void FixedUpdate()
    {
        if (WheelsToSteer == null || !WheelsToSteer[0])
            return;
        for (int i = 0; i < WheelsToSteer.Length; i++)
            WheelsToSteer[i].steerAngle = steervalue * SteerOrigin;
    }

    public virtual void changewheel(WheelCollider[] wheels)
    {
        WheelsToSteer = new WheelCollider[2];
        WheelsToSteer[0] = wheels[0];
        WheelsToSteer[1] = wheels[1];
        MaxSteerAngle = int.Parse(WheelsToSteer[0].tag);
        SteerOrigin = int.Parse(WheelsToSteer[1].tag);
    }

    /// <summary>
    /// The parameters are the finger ids to keep; -1 releases that side and restores its scale to
    /// 1.
    /// </summary>
    private void reset(int leftfing, int rightfing)
    {
        camerascript.steertouched = false;
        steervalue = 0;
        if (leftfing == -1)
            leftbutton.localScale = new Vector3(1, 1, 1);
        if (rightfing == -1)
            rightbutton.localScale = new Vector3(1, 1, 1);
        leftfingtouch = leftfing;
        rightfingtouch = rightfing;
    }

    public virtual void Main()
    {
    }
}
