using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the level's objects between plays: Save() stores, under the scene's name and each
/// object's index, whether it is active and where it stands; Start() puts them back once the scene
/// has a save.
/// </summary>
[System.Serializable]
public class SaveLoadJava5 : MonoBehaviour
{
	public GameObject[] ObjectsToSave;			//The objects whose state is kept.

	private string LevelName;

	public void Start()
	{
		LevelName = SceneManager.GetActiveScene().name;
		if (PlayerPrefs.GetInt(LevelName + "Saved", 0) != 1)
			return;
		for (int i = 0; i < ObjectsToSave.Length; i++)
		{
			string key = LevelName + i;
			ObjectsToSave[i].SetActive(PlayerPrefs.GetInt(key + "Active") == 1);
			ObjectsToSave[i].transform.position = new Vector3(PlayerPrefs.GetFloat(key + "PosX"), PlayerPrefs.GetFloat(key + "PosY"), PlayerPrefs.GetFloat(key + "PosZ"));
			ObjectsToSave[i].transform.eulerAngles = new Vector3(PlayerPrefs.GetFloat(key + "RotX"), PlayerPrefs.GetFloat(key + "RotY"), PlayerPrefs.GetFloat(key + "RotZ"));
		}
	}

	public void Save()
	{
		LevelName = SceneManager.GetActiveScene().name;
		for (int i = 0; i < ObjectsToSave.Length; i++)
		{
			string key = LevelName + i;
			Transform saved = ObjectsToSave[i].transform;
			PlayerPrefs.SetInt(key + "Active", ObjectsToSave[i].activeSelf ? 1 : 0);
			PlayerPrefs.SetFloat(key + "PosX", saved.position.x);
			PlayerPrefs.SetFloat(key + "PosY", saved.position.y);
			PlayerPrefs.SetFloat(key + "PosZ", saved.position.z);
			PlayerPrefs.SetFloat(key + "RotX", saved.eulerAngles.x);
			PlayerPrefs.SetFloat(key + "RotY", saved.eulerAngles.y);
			PlayerPrefs.SetFloat(key + "RotZ", saved.eulerAngles.z);
		}
		PlayerPrefs.SetInt(LevelName + "Saved", 1);
		PlayerPrefs.Save();
	}
}
