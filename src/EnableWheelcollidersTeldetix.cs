/*
 * On Start, activates the six assigned GameObjects in order; each field must be assigned in the
 * inspector, or Start throws and skips the rest.
 */
using UnityEngine;

[System.Serializable]
public class EnableWheelcollidersTeldetix : MonoBehaviour {

	public GameObject wheelcollider1;
	public GameObject wheelcollider2;

	public GameObject wheelcollider3;
	public GameObject wheelcollider4;

	public GameObject wheelcollider5;
	public GameObject wheelcollider6;

	public void  Start (){
		wheelcollider1.SetActive(true);
		wheelcollider2.SetActive(true);

		wheelcollider3.SetActive(true);
		wheelcollider4.SetActive(true);

		wheelcollider5.SetActive(true);
		wheelcollider6.SetActive(true);
	}
}
