/*
 * A camera mount that parents itself to the Player object and each frame holds local x 0, y 2.15
 * and z 0.88. After a crash it stops holding z and drifts forward in world z, slowing from 40 by
 * 20 per second until it stops. During turbo its height jitters, more at higher speeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class camera_point : MonoBehaviour {
	
	private float speed = 40.0f;
	
	/// <summary>
	/// Set false in Start and only gates the turbo shake; the crash handling below reads
	/// Player.crashed instead.
	/// </summary>
	public bool crashed;
	
	public IEnumerator Start () {
		
		crashed = false;
		
		transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0.88f);
		yield return new WaitForSeconds (0.01f);
		// Parenting depends on the name that Player sets in Awake; local z is set again after the
		// last parenting.
		transform.parent = GameObject.Find("Player").transform;
		yield return new WaitForSeconds (0.01f);
		transform.parent = GameObject.Find("Player").transform;
		yield return new WaitForSeconds (0.01f);
		transform.parent = GameObject.Find("Player").transform;
		transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0.88f);
	}
	
	public void  Update () {
		
		var value_any = true;
		
		transform.localPosition = new Vector3 (0, transform.localPosition.y, transform.localPosition.z);
		transform.localPosition = new Vector3 (transform.localPosition.x, 2.15f, transform.localPosition.z);
		if (Player.crashed == false) {
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0.88f);
		}
		
		if (Player.crashed == value_any) {
			var move_back = transform.position.z + speed* Time.deltaTime;
			transform.position = new Vector3 (transform.position.x, transform.position.y, move_back);
			if (speed > 0) { speed -= 20 * Time.deltaTime; }
			if (speed < 0) { speed = 0; }
		}
		
		// Shake ranges: speed 40–80 adds up to 0.006, 80–120 up to 0.01, and above 120 up to 0.02.
		// Exactly 80 or 120, and speeds at or below 40, get no shake.
		if (Player.turbo == value_any && crashed == false) {
			if (Player.speed > 40 && Player.speed < 80) {
				transform.localPosition = new Vector3 (transform.localPosition.x, Random.Range (2.15f, 2.156f), transform.localPosition.z);
			}
			if (Player.speed > 80 && Player.speed < 120) {
				transform.localPosition = new Vector3 (transform.localPosition.x, Random.Range (2.15f, 2.16f), transform.localPosition.z);
			}
			if (Player.speed > 120) {
				transform.localPosition = new Vector3 (transform.localPosition.x, Random.Range (2.15f, 2.17f), transform.localPosition.z);
			}
		}
	}
}
