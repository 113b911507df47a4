/*
 * When a "vehicle"-tagged collider enters, sends Reduce_Speed to the root of this detector's own
 * hierarchy, not to the other object.
 */
using UnityEngine;

[System.Serializable]
public class Detector_Front : MonoBehaviour {
	
	public Detector_Front (){
		
	}
	
	public void OnTriggerEnter (Collider other) {
		if (other.transform.tag == "vehicle") {
			transform.root.SendMessage("Reduce_Speed",SendMessageOptions.DontRequireReceiver);
		}
	}
}
