/*
 * Raises a static flag so RoadBlock_Creator spawns no obstacles while this police block exists.
 * After 0.1 s it finds the player and jumps 400 units ahead in z. Update waits until the player is
 * found, then clears the flag and destroys the block once it is 120 units behind the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Police_Block : MonoBehaviour {
	
	public static bool police_block;
	
	public GameObject player;
	
	public IEnumerator  Start () {
		
		police_block = true;
		
		yield return new WaitForSeconds(0.1f);
		player = GameObject.Find("Player");
		
		var posit = transform.position.z + 400;
		transform.position = new Vector3 (transform.position.x, transform.position.y, posit);
	}
	
	public void  Update () {
		
		if (player == null) { return; }
		
		if (transform.position.z < player.transform.position.z - 120) {
			police_block = false;
			Destroy (gameObject);
		}
		
	}

}
