/*
 * Shows or hides the blue and red siren renderers to match Button_Siren.siren. It polls the flag
 * every 0.2 s while the application runs, so a toggle shows within that delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Siren : MonoBehaviour {
	
	public GameObject siren_blue;
	public GameObject siren_red;
	
	public void Start () {
		StartCoroutine (Check_Siren ());
	}
	
	public IEnumerator  Check_Siren () {
		while (Application.isPlaying) {
					
			if (Button_Siren.siren == 1) {
				siren_blue.GetComponent<Renderer>().enabled = true;
				siren_red.GetComponent<Renderer>().enabled = true;
			}
			else {
				siren_blue.GetComponent<Renderer>().enabled = false;
				siren_red.GetComponent<Renderer>().enabled = false;
			}
			
			yield return new WaitForSeconds(0.2f);
		}
	}
}
