/*
 * A police car that starts in one of four lanes and drives forward at 80 units per second. While
 * it is less than 60 units ahead of the player in z, it slides sideways toward the player's x.
 * Once it falls 80 units behind the player, it spawns the score object and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class Police : MonoBehaviour {
	
	private float speed = 80.0f;
	
	public GameObject player;
	
	public int position = 1;
	
	private float turning_speed = 5.0f;
	
	public GameObject score;
	
	public void Start () {
		
		// Random.Range with ints excludes the upper bound, so this picks 1 to 4, one per lane x.
		position = Random.Range (1, 5);
		
		if (position == 1) {
			transform.position = new Vector3 (-6.65f, transform.position.y, transform.position.z);
		}
		if (position == 2) {
			transform.position = new Vector3 (-2.35f, transform.position.y, transform.position.z);
		}
		if (position == 3) {
			transform.position = new Vector3 (2.27f, transform.position.y, transform.position.z);
		}
		if (position == 4) {
			transform.position = new Vector3 (6.57f, transform.position.y, transform.position.z);
		}
	}
	
	public void Update () {
		
		// Finds the car by the name Player sets in Awake; the code below assumes the lookup
		// succeeded.
		if (player == null) { player = GameObject.Find("Player"); }

		var move_front = transform.position.z + speed* Time.deltaTime;
		transform.position = new Vector3 (transform.position.x, transform.position.y, move_front);
		
		if (transform.position.z < player.transform.position.z + 60) {
			
			// A dead zone of 0.4 on each side stops jitter; inside it the car keeps its last yaw
			// of 4 or -4.
			if (transform.position.x < player.transform.position.x - 0.4f) {
				transform.position = new Vector3 (transform.position.x + turning_speed * Time.deltaTime, transform.position.y, transform.position.z);
				transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 4, transform.eulerAngles.z);
			}
			if (transform.position.x > player.transform.position.x + 0.4f) {
				transform.position = new Vector3 (transform.position.x - turning_speed * Time.deltaTime, transform.position.y, transform.position.z);
				transform.eulerAngles = new Vector3 (transform.eulerAngles.x, -4, transform.eulerAngles.z);
			}
		}
		
		if (transform.position.z < player.transform.position.z - 80) {
			Instantiate (score);
			Destroy (gameObject);
		}
		
	}

}
