using UnityEngine;

[System.Serializable]
public class Police_Creator : MonoBehaviour {
	
	public GameObject[] @object;
	
	public int object_qty = 1;
	
	public void  Start () {
		
		// Picks among the first object_qty entries; upper bound excluded.
		var object_clone = Instantiate(@object[Random.Range (0, object_qty)]);
		
		var posit_x = transform.position.x;
		object_clone.transform.position = new Vector3 (posit_x, object_clone.transform.position.y, object_clone.transform.position.z);
		
		var posit_z = transform.position.z;
		object_clone.transform.position = new Vector3 (object_clone.transform.position.x, object_clone.transform.position.y, posit_z);
		
		// The creator removes itself after a single spawn.
		Destroy (gameObject);
	}
}
