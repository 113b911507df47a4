/*
 * Awards the small score once per detector: the first "player" entry sends Score_Small, and
 * score_sent then blocks every later entry.
 */
using UnityEngine;

[System.Serializable]
public class Detector_Sides : MonoBehaviour {
	
	public bool score_sent;
	
	public Detector_Sides () {
		
	}
	
	public void Start () {
		score_sent = false;
	}
	
	public void OnTriggerEnter (Collider other) {
		if (other.transform.tag == "player" && score_sent == false) {
			score_sent = true;
			other.SendMessage("Score_Small",SendMessageOptions.DontRequireReceiver);
		}
	}
}
