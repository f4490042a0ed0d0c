using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShowMessage5 : MonoBehaviour
{
	public GameObject MessageBox;					//Assing the message box here.

	public GameObject Message;						//Assing the Innermessage between the message box here.

	public void OnEnable (){

		// Disabling the object stops the coroutine, which can leave the message shown.
		StartCoroutine(showmessage());
	}

	private IEnumerator showmessage(){				//Code starts here, coroutine forming here.

		MessageBox.SetActive(true);

		Message.SetActive(true);

		yield return new WaitForSeconds(2.0f);		//Two seconds, i duno you can change it to your needs.

		MessageBox.SetActive(false);

		Message.SetActive(false);
	}
}
