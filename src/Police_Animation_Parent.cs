/*
 * Moves this object forward along its own z at 80 units per second, the same speed as Police.
 */
using UnityEngine;

[System.Serializable]
public class Police_Animation_Parent : MonoBehaviour {
	
	public Police_Animation_Parent () {
		
	}
	
	public void Start () {
		
	}
	
	public void Update () {
		
		transform.Translate	(0, 0, 80* Time.deltaTime);
		
	}
}
