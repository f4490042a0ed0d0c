/*
 * A start menu with a single play button. A touch on it plays a sound and an animation, waits for
 * the clip to finish, then activates TaskToOpen and hides this menu. It also sets
 * MainCamera5.menuopen while enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StartMenu5 : MonoBehaviour
{
    public MainCamera5 MainCamScript;

    public GameObject TaskToOpen;

    public GameObject ThisGameObject;

    public Collider PlayButtonColl;

    public Animation PlayButtonAnimation;

    public AudioSource PlayButtonSound;

    public Camera ControlsCam;

    public virtual void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Ray ray = ControlsCam.ScreenPointToRay(touch.position);
            RaycastHit hit = default(RaycastHit);
            // Each touch that begins on the play button starts its own AllDone coroutine.
            if (Physics.Raycast(ray, out hit, 10f)
                && touch.phase == TouchPhase.Began
                && hit.collider == PlayButtonColl)
                StartCoroutine_Auto(AllDone());
        }
    }

    public virtual IEnumerator AllDone()
    {
        PlayButtonSound.Play();
        PlayButtonAnimation.Play();
        yield return new WaitForSeconds(PlayButtonAnimation.clip.length);
        TaskToOpen.SetActive(true);
        ThisGameObject.SetActive(false);
    }

    public virtual void OnEnable()
    {
        // menuopen follows this object's active state: it is set on enable and cleared on disable.
        MainCamScript.menuopen = true;
    }

    public virtual void OnDisable()
    {
        MainCamScript.menuopen = false;
    }

    public virtual void Main()
    {
    }
}
