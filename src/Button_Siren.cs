/*
 * Plays or stops the attached AudioSource from an on/off flag saved in PlayerPrefs, restoring it
 * in Start and flipping it in Siren.
 */
using UnityEngine;

[System.Serializable]
public class Button_Siren : MonoBehaviour {
	
	/// <summary>
	/// A value of 1 means on. Siren.Check_Siren reads this flag to decide whether to show the siren
	/// lights.
	/// </summary>
	public static int siren;
	
	public Button_Siren () {
	
	}
	
	public void Start () {
		
		siren = PlayerPrefs.GetInt ("siren");
		
		if (siren == 1) {
			GetComponent<AudioSource>().Play ();
		}
		else {
			GetComponent<AudioSource>().Stop ();
		}
	}
	
	public void Siren () {
		if (siren == 0) {
			siren = 1;
			GetComponent<AudioSource>().Play ();
		}
		else {
			siren = 0;
			GetComponent<AudioSource>().Stop ();
		}
		
		PlayerPrefs.SetInt ("siren", siren);
	}
}
