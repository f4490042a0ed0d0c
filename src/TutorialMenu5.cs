/*
 * Steps through tutorial screens with a Next button. Each tap plays a sound and an animation,
 * waits for the clip, then swaps to the next screen. Tapping on the last screen, index 3, starts
 * the game and hides the tutorial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TutorialMenu5 : MonoBehaviour
{
    public Camera ControlsCam;

    public TaskOrganizerFreeMode5 TaskOrganizerScript;

    public GameObject[] AllScreens;

    public GameObject NextScreenButt;

    public Collider NextScreenButtColl;

    public Animation NextScreenButtAnim;

    public AudioSource ButtonSound;

    /// <summary>
    /// Blocks taps while a screen change is animating, so one tap advances only one screen.
    /// </summary>
    private bool TouchEnabled = true;

    private int CurrentScreen;

    public virtual void Update()
    {
        if (!TouchEnabled)
            return;
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Ray ray = ControlsCam.ScreenPointToRay(touch.position);
            RaycastHit hit = default(RaycastHit);
            if (Physics.Raycast(ray, out hit, 10f)
                && touch.phase == TouchPhase.Began
                && hit.collider == NextScreenButtColl)
                StartCoroutine_Auto(ChangeScreen(CurrentScreen + 1));
        }
    }

    public virtual IEnumerator ChangeScreen(int NewScreen)
    {
        TouchEnabled = false;
        ButtonSound.Play();
        NextScreenButtAnim.Play();
        yield return new WaitForSeconds(NextScreenButtAnim.clip.length);
        // There are four screens, indexes 0 to 3; a tap on screen 3 asks for 4, which starts the
        // game and leaves touch disabled.
        if (NewScreen > 3)
        {
            TaskOrganizerScript.StartTheGame();
            gameObject.SetActive(false);
        }
        else if (NewScreen <= 3)
        {
            AllScreens[CurrentScreen].SetActive(false);
            AllScreens[NewScreen].SetActive(true);
            CurrentScreen = NewScreen;
            TouchEnabled = true;
        }
    }

    public virtual void Main()
    {
    }
}
