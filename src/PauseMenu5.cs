using UnityEngine;

/// <summary>
/// The pause menu that PauseMenuButton5 opens. Resume hides it and shows the AI cars and the pause
/// button again, whose OnEnable restarts the vehicle; settings shows the settings menu instead.
/// </summary>
[System.Serializable]
public class PauseMenu5 : MonoBehaviour
{
	public Camera ControlsCam;
	public GameObject ThisMenu;
	public Collider ResumeButtColl;
	public Collider SettingsButtColl;
	public GameObject SettingsMenu;
	public GameObject PauseButton;
	public GameObject AICars;
	public AudioSource ButtonSound;

	public void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Ray ray = ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 10) && touch.phase == TouchPhase.Began)
			{
				if (hit.collider == ResumeButtColl)
				{
					ButtonSound.Play();
					ThisMenu.SetActive(false);
					AICars.SetActive(true);
					PauseButton.SetActive(true);
					return;
				}
				else if (hit.collider == SettingsButtColl)
				{
					ButtonSound.Play();
					SettingsMenu.SetActive(true);
					ThisMenu.SetActive(false);
					return;
				}
			}
		}
	}
}
