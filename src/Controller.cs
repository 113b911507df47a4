/*
 * Lets play begin by setting the shared can_play flag in Start.
 */
using UnityEngine;

[System.Serializable]
public class Controller : MonoBehaviour {
	
	public static bool can_play;
	
	public void Start () {
		can_play = true;
	}
}
