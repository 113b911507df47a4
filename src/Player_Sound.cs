/*
 * Raises engine pitch with Player.speed: speed 100 gives pitch 1.4, and a stopped car gives 0.
 */
using UnityEngine;

[System.Serializable]
public class Player_Sound : MonoBehaviour {
	
	public Player_Sound (){
		
	}
	
	public void  Start () {
		
	}
	
	public void Update () {
		GetComponent<AudioSource>().pitch = Player.speed * 0.014f;
	}
}
