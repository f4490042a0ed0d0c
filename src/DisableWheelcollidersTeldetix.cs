/*
 * On Start, deactivates the six assigned GameObjects in order; each field must be assigned in the
 * inspector, or Start throws and skips the rest.
 */
using UnityEngine;

[System.Serializable]
public class DisableWheelcollidersTeldetix : MonoBehaviour {

	public GameObject wheelcollider1;
	public GameObject wheelcollider2;

	public GameObject wheelcollider3;
	public GameObject wheelcollider4;

	public GameObject wheelcollider5;
	public GameObject wheelcollider6;

	public void  Start (){
		wheelcollider1.SetActive(false);
		wheelcollider2.SetActive(false);

		wheelcollider3.SetActive(false);
		wheelcollider4.SetActive(false);

		wheelcollider5.SetActive(false);
		wheelcollider6.SetActive(false);
	}
}
