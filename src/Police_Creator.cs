/*
 * Spawns one random prefab from the first object_qty entries at this object's x and z, keeping the
 * prefab's own y, then destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class Police_Creator : MonoBehaviour {
	
	public GameObject[] @object;
	
	public int object_qty = 1;
	
	public void  Start () {
		
		var object_clone = Instantiate(@object[Random.Range (0, object_qty)]);
		
		object_clone.transform.position = new Vector3 (transform.position.x, object_clone.transform.position.y, object_clone.transform.position.z);
		
		object_clone.transform.position = new Vector3 (object_clone.transform.position.x, object_clone.transform.position.y, transform.position.z);
		
		Destroy (gameObject);
	}
}
