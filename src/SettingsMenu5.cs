/*
 * A touch-driven settings menu whose options are its colliders' indexes. Indexes 0 to 3 pick a
 * steering type saved as "SteerID", 4 toggles all audio, and 5 plays the close animation and
 * returns to the pause menu. While it is open outside the main menu, it disables gameplay controls
 * through the connected task or the free mode organizer, and enables them again when disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SettingsMenu5 : MonoBehaviour
{
    public bool InsideMainMenu;

    public bool FreeMode;

    public MainCamera5 MainCamScript;

    public GameObject ConnectedTask;

    public TaskOrganizerFreeMode5 TaskOrganizerFreeModeScript;

    public GameObject ThisMenu;

    public GameObject PauseMenu;

    public Collider[] AllColliders;

    public GameObject[] AllTickMarks;

    private int ActiveSteer;

    public Animation CloseButtAnimation;

    public AudioSource ButtonSound;

    public Camera ControlsCam;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Ray ray = ControlsCam.ScreenPointToRay(touch.position);
            RaycastHit hit = default(RaycastHit);
            if (Physics.Raycast(ray, out hit, 10f)
                && touch.phase == TouchPhase.Began)
                for (int j = 0; j < AllColliders.Length; j++)
                    if (hit.collider == AllColliders[j])
                        StartCoroutine_Auto(DoWork(j));
        }
    }

    public virtual IEnumerator DoWork(int steerno)
    {
        // Moves the tick mark from the previous steering choice to the new one; AllTickMarks needs
        // entries for indexes 0 to 4.
        if (steerno <= 3)
        {
            AllTickMarks[ActiveSteer].SetActive(false);
            PlayerPrefs.SetInt("SteerID", steerno);
            AllTickMarks[steerno].SetActive(true);
            ActiveSteer = steerno;
        }
        else if (steerno == 4)
        {
            // Only a volume of exactly 1 or 0 is toggled; any other value is left as it is.
            if (AudioListener.volume == 1)
            {
                AudioListener.volume = 0;
                AllTickMarks[steerno].SetActive(true);
            }
            else if (AudioListener.volume == 0)
            {
                AudioListener.volume = 1;
                AllTickMarks[steerno].SetActive(false);
            }
        }
        else if (steerno == 5)
        {
            ButtonSound.Play();
            CloseButtAnimation.Play();
            // Waits for the close animation's clip length before switching menus; inside the main
            // menu nothing is switched here.
            yield return new WaitForSeconds(CloseButtAnimation.clip.length);
            if (!InsideMainMenu)
            {
                PauseMenu.SetActive(true);
                ThisMenu.SetActive(false);
            }
        }
        // The preferences are saved after every option, including close.
        PlayerPrefs.Save();
    }

    public virtual void OnEnable()
    {
        // Restores the tick mark from the saved choice, which defaults to 0.
        ActiveSteer = PlayerPrefs.GetInt("SteerID", 0);
        if (!InsideMainMenu)
            if (!FreeMode)
                ConnectedTask.SendMessage("DisableControls");
            else if (FreeMode)
                TaskOrganizerFreeModeScript.DisableControls();
        AllTickMarks[ActiveSteer].SetActive(true);
    }

    public virtual void OnDisable()
    {
        if (!InsideMainMenu)
            if (!FreeMode)
                ConnectedTask.SendMessage("EnableControls");
            else if (FreeMode)
                TaskOrganizerFreeModeScript.EnableControls();
    }

    public virtual void Main()
    {
    }
}
