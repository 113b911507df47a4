/*
 * Resets the shared static score to zero when its Start runs.
 */
using UnityEngine;

[System.Serializable]
public class Score_Controller : MonoBehaviour {
	
	public static int score;
	
	public void Start () {
		score = 0;
	}
}
