/*
 * A touch button that opens the pause menu. It shows the menu, hides the AI cars and the button
 * itself, and stops the player car. Outside free mode it also moves the task info message under
 * the menu. DoSetting supplies the car script and the message, and re-enabling the button restarts
 * the car.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseMenuButton5 : MonoBehaviour
{
    public bool FreeMode;
    public GameObject PauseMenu;

    public GameObject TaskInfoMsgBox;

    public Transform TaskInfoMsgPos;

    public GameObject AICars;

    public GameObject ThisObject;

    public Collider ThisCollider;

    public Camera controlscam;

    public MainCamera5 MainCamScript;

    private PlayerCar5 PlayerCarScript;

    private GameObject TaskInfoMessage;

    public virtual void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Ray ray = controlscam.ScreenPointToRay(touch.position);
            RaycastHit hit = default(RaycastHit);
            // Fires on the first frame of a touch whose ray hits this button's collider within 10
            // units.
            if (Physics.Raycast(ray, out hit, 10f)
                && touch.phase == TouchPhase.Began
                && hit.collider == ThisCollider)
                DoWork();
        }
    }

    private void DoWork()
    {
        PauseMenu.SetActive(true);
        AICars.SetActive(false);
        if (PlayerCarScript)
            PlayerCarScript.StopTheVeichle();
        // TaskInfoMessage is set only through DoSetting, so outside free mode DoSetting must have
        // passed a message before the button is pressed.
        if (!FreeMode)
        {
            TaskInfoMsgBox.SetActive(false);
            // Parenting the message to the pause menu makes it show and hide with the menu.
            TaskInfoMessage.transform.parent = PauseMenu.transform;
            TaskInfoMessage.transform.position = TaskInfoMsgPos.position;
            TaskInfoMessage.SetActive(true);
        }
        ThisObject.SetActive(false);
    }

    public virtual void DoSetting(PlayerCar5 carscript, GameObject taskinfo)
    {
        // A null argument leaves the previously stored value in place.
        if (carscript)
            PlayerCarScript = carscript;
        if (taskinfo)
            TaskInfoMessage = taskinfo;
    }

    public virtual void OnEnable()
    {
        // Runs StartTheVeichle as a coroutine on this object each time the button becomes active
        // again.
        if (PlayerCarScript)
            StartCoroutine_Auto(PlayerCarScript.StartTheVeichle());
    }

    public virtual void Main()
    {
    }
}
