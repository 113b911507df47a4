/*
 * Sets the shared finished flag when an object tagged player enters its trigger; Start clears it.
 */
using UnityEngine;

[System.Serializable]
public class CheckPoint_Final : MonoBehaviour {
	
	public static bool finished;
	
	public void Start () {
		finished = false;
	}
	
	public void OnTriggerEnter (Collider other) {
		if (other.transform.tag == "player") {
			finished = true;
		}
	}
}
