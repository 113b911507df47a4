/*
 * Sways the child obj sideways between x_left and x_right at 0.2 units per second. Start picks a
 * random direction and a random starting x in that range, and Update moves obj and reverses it
 * once it passes an edge.
 */
using UnityEngine;

[System.Serializable]
public class RoadBlock_Moving : MonoBehaviour {
	
	public bool right = true;
	
	public float x_left;
	public float x_right;
	
	public GameObject obj;
	
	public void Start () {
		
		// The int range gives 1 or 2, so each direction is equally likely; both branches set the
		// same kind of random x.
		if (Random.Range (1, 3) == 1) {
			right = true;
			
			var x_value = Random.Range (x_left, x_right);
			obj.transform.localPosition = new Vector3 (x_value, obj.transform.localPosition.y, obj.transform.localPosition.z);
		}
		else {
			right = false;
			
			var x_value = Random.Range (x_left, x_right);
			obj.transform.localPosition = new Vector3 (x_value, obj.transform.localPosition.y, obj.transform.localPosition.z);
		}
	}
	
	public void  Update () {
		
		var value_any = true;
		
		if (right == value_any) {
			var right_move = obj.transform.localPosition.x + 0.2f * Time.deltaTime;
			obj.transform.localPosition = new Vector3 (right_move, obj.transform.localPosition.y, obj.transform.localPosition.z);
		}
		if (right == false) {
			var left_move = obj.transform.localPosition.x - 0.2f * Time.deltaTime;
			obj.transform.localPosition = new Vector3 (left_move, obj.transform.localPosition.y, obj.transform.localPosition.z);
		}
		
		// The direction flips only after obj has crossed a bound, so it can overshoot by one
		// frame's step.
		if (right == value_any) {
			if (obj.transform.localPosition.x > x_right) {
				right = false;
			}
		}
		if (right == false) {
			if (obj.transform.localPosition.x < x_left) {
				right = true;
			}
		}
	}
}
