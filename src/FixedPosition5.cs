/*
 * Places an on-screen control at a corner, an edge midpoint or the centre of the screen once, in
 * Awake, whatever the resolution. It measures the object's screen size from its renderer or
 * collider bounds. It adds a margin given as a percentage of screen height and picks a screen
 * point from SelectPosition. It then converts that point back to world space through ControlsCam,
 * keeping the object's depth from the camera.
 */
using System;
using UnityEngine;

[Serializable]
public class FixedPosition5 : MonoBehaviour
{
    public Camera ControlsCam;

    public SelectedPosition SelectPosition;

    [Header("Give Distance On Each Axis In Percent Of Screen")]
    public float XAxisDist = 2f;

    public float YAxisDist = 2f;

    private Transform ThisTransform;

    private Renderer ThisRenderer;

    private Collider ThisCollider;

    private Vector3 posStart;

    private Vector3 posEnd;

    public bool UsingRenderer = true;

    /// <summary>
    /// When true, Awake uses the IpadXAxisDist and IpadYAxisDist margins instead of the public
    /// ones.
    /// </summary>
    private bool ThisIsIpad;

    private string[] ObjectToScale;

    private float[] ObjectToScaleXDist;

    private float[] ObjectToScaleYDist;

    private float IpadXAxisDist;

    private float IpadYAxisDist;

    public virtual void Awake()
    {
        Transform thisTransform = transform; //Cached
        Renderer thisRenderer = GetComponent<Renderer>();
        Collider thisCollider = GetComponent<Collider>();
        if (UsingRenderer)
        {
            // The bounds corners are projected to screen pixels, and their difference gives the
            // on-screen width and height.
            posStart = ControlsCam.WorldToScreenPoint(thisRenderer.bounds.min);
            posEnd = ControlsCam.WorldToScreenPoint(thisRenderer.bounds.max);
        }
        else if (!UsingRenderer)
        {
            posStart = ControlsCam.WorldToScreenPoint(thisCollider.bounds.min);
            posEnd = ControlsCam.WorldToScreenPoint(thisCollider.bounds.max);
        }
        int ThisXWidth = (int)Mathf.Abs(posEnd.x - posStart.x);
        int ThisYHeight = (int)Mathf.Abs(posEnd.y - posStart.y);
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        int xdistFix = 0;
        // Both margins scale with screen height, not width, so equal percentages give equal pixel
        // gaps: 2% of a 1080-pixel-high screen is 21 pixels.
        if (!ThisIsIpad)
            xdistFix = (int)(XAxisDist / 100 * screenHeight);
        else if (ThisIsIpad)
            xdistFix = (int)(IpadXAxisDist / 100 * screenHeight);
        // Half the object's width is added so the margin is measured from its edge rather than its
        // centre: a 100-pixel-wide button with a 21-pixel margin gets its centre 71 pixels in.
        xdistFix = ThisXWidth / 2 + xdistFix;
        int ydistFix = 0;
        if (!ThisIsIpad)
            ydistFix = (int)(YAxisDist / 100 * screenHeight);
        else if (ThisIsIpad)
            ydistFix = (int)(IpadYAxisDist / 100 * screenHeight);
        ydistFix = ThisYHeight / 2 + ydistFix;
        // Starting from the object's current projection keeps its z, the distance from the camera,
        // which ScreenToWorldPoint needs to put it back at the same depth.
        Vector3 pos = ControlsCam.WorldToScreenPoint(thisTransform.position);
        int posX = 0;
        int posY = 0;
        switch (SelectPosition)
        {
            case SelectedPosition.TopLeft:
                posX = xdistFix;
                // Screen y counts upward from the bottom, so the top positions subtract the margin
                // from screenHeight.
                posY = (int)screenHeight - ydistFix;
                break;
            case SelectedPosition.TopRight:
                posX = (int)(screenWidth - xdistFix);
                posY = (int)screenHeight - ydistFix;
                break;
            case SelectedPosition.BottomLeft:
                posX = xdistFix;
                posY = ydistFix;
                break;
            case SelectedPosition.BottomRight:
                posX = (int)(screenWidth - xdistFix);
                posY = ydistFix;
                break;
            // The centre and middle cases use no margin on the centred axis.
            case SelectedPosition.InTheMiddle:
                posX = (int)(screenWidth / 2);
                posY = (int)(screenHeight / 2);
                break;
            case SelectedPosition.BottomMiddle:
                posX = (int)(screenWidth / 2);
                posY = ydistFix;
                break;
            case SelectedPosition.TopMiddle:
                posX = (int)(screenWidth / 2);
                posY = (int)screenHeight - ydistFix;
                break;
            case SelectedPosition.LeftMiddle:
                posX = xdistFix;
                posY = (int)(screenHeight / 2);
                break;
            case SelectedPosition.RightMiddle:
                posX = (int)(screenWidth - xdistFix);
                posY = (int)(screenHeight / 2);
                break;
        }
        pos.x = posX;
        pos.y = posY;
        thisTransform.position = ControlsCam.ScreenToWorldPoint(pos);
    }

    public virtual void Main()
    {
    }
}
