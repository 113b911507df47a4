/*
 * Drives the car forward along z at speed units a second and eases its x toward position_x. Start
 * sets position_x to the spawn x, and the five lane methods retarget it; Reduce_Speed halves the
 * speed.
 */
using UnityEngine;

[System.Serializable]
public class Challenger : MonoBehaviour {
	
	public float speed = 40.0f;
	
	public float lane_01;
	public float lane_02;
	public float lane_03;
	public float lane_04;
	public float lane_05;
	
	public float position_x;
	
	private float turning_speed = 5.0f;
	
	public void Start () {
		position_x = transform.position.x;
	}
	
	public void Update () {
		
		// At 60 frames a second, 40 units a second moves the car about 0.67 units a frame.
		var move_front = transform.position.z + speed* Time.deltaTime;
		transform.position = new Vector3 (transform.position.x, transform.position.y, move_front);
		
		// Moves toward the x of its lane, with a 0.1 dead zone to stop jitter.
		if (transform.position.x < position_x - 0.1f) {
			// A step of about 0.083 a frame fits inside the 0.2-wide dead zone, so the car
			// settles.
			transform.position = new Vector3 (transform.position.x + turning_speed * Time.deltaTime, transform.position.y, transform.position.z);
		}
		if (transform.position.x > position_x + 0.1f) {
			transform.position = new Vector3 (transform.position.x - turning_speed * Time.deltaTime, transform.position.y, transform.position.z);
		}
	}
	
	public void Lane_01 () {
		position_x = lane_01;
	}
	
	public void Lane_02 () {
		position_x = lane_02;
	}
	
	public void Lane_03 () {
		position_x = lane_03;
	}
	
	public void Lane_04 () {
		position_x = lane_04;
	}
	
	public void Lane_05 () {
		position_x = lane_05;
	}
	
	public void Reduce_Speed () {
		// Each call halves again, with no floor: 40 gives 20, then 10.
		speed = speed / 2;
	}
}
