/*
 * A trigger that tells a "challenger"-tagged object which lane to take. It picks one of three
 * configured lane options at random and sends the matching message, Lane_01 to Lane_05.
 */
using UnityEngine;

[System.Serializable]
public class RoadBlock : MonoBehaviour {
	
	/// <summary>
	/// Each option holds a lane number from 1 to 5; any other value sends nothing when that option
	/// is picked.
	/// </summary>
	public int free_lane_option_01;
	public int free_lane_option_02;
	public int free_lane_option_03;
	
	public int random = 1;
	
	public void OnTriggerEnter (Collider other) {
		
		// The roll happens on every entry, so each challenger passing through can get a different
		// lane.
		if (other.transform.tag == "challenger") {
			
			// The upper bound is excluded, so this gives 1 to 3 with equal chance. Example: random
			// 2 with free_lane_option_02 = 4 sends Lane_04.
			random = Random.Range (1, 4);
			
			if (random == 1) {
				if (free_lane_option_01 == 1) {
					other.SendMessage ("Lane_01",SendMessageOptions.DontRequireReceiver);
				}
				if (free_lane_option_01 == 2) {
					other.SendMessage ("Lane_02",SendMessageOptions.DontRequireReceiver);
				}
				if (free_lane_option_01 == 3) {
					other.SendMessage ("Lane_03",SendMessageOptions.DontRequireReceiver);
				}
				if (free_lane_option_01 == 4) {
					other.SendMessage ("Lane_04",SendMessageOptions.DontRequireReceiver);
				}
				if (free_lane_option_01 == 5) {
					other.SendMessage ("Lane_05",SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (random == 2) {
				if (free_lane_option_02 == 1) {
					other.SendMessage ("Lane_01",SendMessageOptions.DontRequireReceiver);
				}
				if (free_lane_option_02 == 2) {
					other.SendMessage ("Lane_02",SendMessageOptions.DontRequireReceiver);
				}
				if (free_lane_option_02 == 3) {
					other.SendMessage ("Lane_03",SendMessageOptions.DontRequireReceiver);
				}
				if (free_lane_option_02 == 4) {
					other.SendMessage ("Lane_04",SendMessageOptions.DontRequireReceiver);
				}
				if (free_lane_option_02 == 5) {
					other.SendMessage ("Lane_05",SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (random == 3) {
				if (free_lane_option_03 == 1) {
					other.SendMessage ("Lane_01",SendMessageOptions.DontRequireReceiver);
				}
				if (free_lane_option_03 == 2) {
					other.SendMessage ("Lane_02",SendMessageOptions.DontRequireReceiver);
				}
				if (free_lane_option_03 == 3) {
					other.SendMessage ("Lane_03",SendMessageOptions.DontRequireReceiver);
				}
				if (free_lane_option_03 == 4) {
					other.SendMessage ("Lane_04",SendMessageOptions.DontRequireReceiver);
				}
				if (free_lane_option_03 == 5) {
					other.SendMessage ("Lane_05",SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
