/*
 * A turbo pickup placed in one of three lanes at start; when the player enters it, it sends Turbo
 * to the object found by the name Player.
 */
using UnityEngine;

[System.Serializable]
public class Speed : MonoBehaviour {
	
	public GameObject player;
	public float x_position;
	
	public void Start () {
		player = GameObject.Find("Player");
		
		// The int overload returns 1 to 3, stored in a float and compared exactly with each lane
		// number.
		x_position = Random.Range (1, 4);
		
		if (x_position == 1) {
			transform.localPosition = new Vector3 (-6.7f, transform.localPosition.y, transform.localPosition.z);
		}
		if (x_position == 2) {
			transform.localPosition = new Vector3 (0, transform.localPosition.y, transform.localPosition.z);
		}
		if (x_position == 3) {
			transform.localPosition = new Vector3 (6.7f, transform.localPosition.y, transform.localPosition.z);
		}
	}
	
	public void OnTriggerEnter (Collider other){
		if (other.transform.tag == "player") {
			player.SendMessage("Turbo", SendMessageOptions.DontRequireReceiver);
		}
	}
}
