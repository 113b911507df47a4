/*
 * A spawner that rides ahead of the player and drops a random obstacle prefab every 250–280 units
 * of player travel. Update keeps it about 300 units ahead by moving it at 200 per second while it
 * is closer. Create moves it into one of four lanes and then instantiates. A coroutine widens the
 * pool of prefabs drawn from by one every 4 seconds, up to 14.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RoadBlock_Creator : MonoBehaviour {
	
	public GameObject player;
	
	public GameObject[] @object;
	
	public int object_qty = 1;
	
	public bool created;
	
	public float distance_actual;
	private float distance_to_create = 80.0f;
	
	public float speed;
	
	public float position_01;
	public float position_02;
	public float position_03;
	public float position_04;
	
	public void  Start () {
		distance_actual = 250.0f;
		// Static flags survive scene reloads, so a police block left active from an earlier run is
		// cleared here.
		Police_Block.police_block = false;
		
		object_qty = 1;
		StartCoroutine (Increase_Object_Qty ());
	}
	
	public IEnumerator  Increase_Object_Qty () {
		while (Application.isPlaying) {
			yield return new WaitForSeconds (4.0f);
			// The count starts at 1 and reaches 14 after 52 seconds. From then on @object needs at
			// least 14 entries, since index 0–13 can be drawn.
			if (object_qty < 14) {
				object_qty += 1;
			}
		}
	}
	
	public void  Update () {
		
		if (player == null) { player = GameObject.Find("Player"); }
			
		// At exactly 300 units ahead, neither branch runs and speed keeps its last value.
		if (transform.position.z < player.transform.position.z + 300) {
			speed = 200;
		}
		if (transform.position.z > player.transform.position.z + 300) {
			speed = 0;
		}
		
		transform.Translate (0, 0, speed * Time.deltaTime);
		
		distance_actual = player.transform.position.z;
		// Example: distance_to_create starts at 80. Once the player passes z 80, it becomes
		// roughly 330–360 and Create runs.
		if (distance_actual > distance_to_create) {
			distance_to_create = distance_actual + Random.Range (250.0f, 280.0f);
			Create ();
		}
	}
	
	public void Create () {
		
		var value_any = true;
		if (Controller.can_play == value_any) {
			var posit = Random.Range (1, 5);
			if (posit == 1) {
				transform.position = new Vector3 (position_01, transform.position.y, transform.position.z);
			}
			if (posit == 2) {
				transform.position = new Vector3 (position_02, transform.position.y, transform.position.z);
			}
			if (posit == 3) {
				transform.position = new Vector3 (position_03, transform.position.y, transform.position.z);
			}
			if (posit == 4) {
				transform.position = new Vector3 (position_04, transform.position.y, transform.position.z);
			}
			// Below player speed 80, or while a police block exists, nothing spawns, though the
			// lane still changes and the next trigger distance is already set.
			if (Player.speed > 80 && Police_Block.police_block == false) {
				var object_clone = Instantiate(@object[Random.Range (0, object_qty)]);
				
				object_clone.transform.position = new Vector3 (transform.position.x, object_clone.transform.position.y, object_clone.transform.position.z);
				
				object_clone.transform.position = new Vector3 (object_clone.transform.position.x, object_clone.transform.position.y, transform.position.z);
			}
		}
	}
}
