/*
 * When enabled, sets the material's alpha to 0.598 and fades it frame by frame, then deactivates
 * the object so that the next enable starts the fade again.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]

public class CamScreenFade : MonoBehaviour
{
	float fadeSpeed = 0.3f;       

	public void OnEnable(){
		gameObject.GetComponent<Renderer>().material.color=new Color (gameObject.GetComponent<Renderer>().material.color.r,gameObject.GetComponent<Renderer>().material.color.g,gameObject.GetComponent<Renderer>().material.color.b,0.598f);
				StartCoroutine(FadeToClear());
	

	} 



	public IEnumerator FadeToClear(){
		
		// At 0.3 alpha per second, the fade from 0.598 takes about two seconds, and alpha can end
		// just below zero.
		while (gameObject.GetComponent<Renderer>().material.color.a > 0){
		gameObject.GetComponent<Renderer>().material.color=new Color (gameObject.GetComponent<Renderer>().material.color.r,gameObject.GetComponent<Renderer>().material.color.g,gameObject.GetComponent<Renderer>().material.color.b,gameObject.GetComponent<Renderer>().material.color.a - (fadeSpeed * Time.deltaTime));
			yield return null;
		}

		gameObject.SetActive(false);
	}
	
	
	public void FadeToBlack(){

	}


		
}
