/*
 * When an object tagged "player" enters this trigger, calls Crash on it; an object with no Crash
 * method is ignored.
 */
using UnityEngine;

[System.Serializable]
public class Detector_Back : MonoBehaviour {
	
	public Detector_Back (){
		
	}
	
	public void OnTriggerEnter (Collider other) {
		if (other.transform.tag == "player") {
			other.SendMessage("Crash",SendMessageOptions.DontRequireReceiver);
		}
	}
}
