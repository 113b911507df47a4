/*
 * Spins the wheel about its local x axis at 1000 degrees per second while Controller.can_play is
 * true.
 */
using UnityEngine;

[System.Serializable]
public class Player_Wheels : MonoBehaviour {
	
	public Player_Wheels (){
		
	}
	
	public void  Start () {
		
	}
	
	public void Update () {
		
		var value_any = true;
		if (Controller.can_play == value_any) {
			transform.Rotate (Vector3.right * 1000 * Time.deltaTime);
		}
	}
}
