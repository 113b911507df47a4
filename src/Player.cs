/*
 * Drives the player car each frame. Holding the pointer on the right of the screen sets turbo and
 * on the left sets braking, and these raise or lower the static speed; steering comes from mouse
 * drag or device tilt. Speed, turbo, braking and crashed are static, so sound, camera and spawner
 * scripts read them without a reference. Input is handled only while Controller.can_play is true
 * and the car has not crashed. Crash, Score_Small and Turbo are message targets that other scripts
 * call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour {
	public static float speed;
	/// <summary>
	/// Turbo ceiling. It starts at 100 and rises by 1 per second of turbo while moving, so the cap
	/// grows over a run.
	/// </summary>
	public float speed_max_turbo;
	public static bool turbo;
	public static bool braking;
	public static bool crashed;
	
	public float move_horizontal;

	private float gravity;
	public float turn;

	public bool turn_right;
	public bool turn_left;

	public bool mouse;
	/// <summary>
	/// Grows by 10 per second while the button is held and resets on release, so drag steering
	/// begins about 0.1 s into a hold, once it passes 1.
	/// </summary>
	public float mouse_count;

	public GameObject player_object;

	public GameObject scoretable_restart;
	
	public float can_crash;
	public GameObject audio_crash;
	public AudioClip audio_brake;
	
	public GameObject effect_explode;
	public GameObject effect_score_small;
	public GameObject effect_cracked_screen;
		
	public bool jumping;
	public AudioClip audio_turbo;

	public float zRot;
	public float zRot2;
	
	public Player(){
		speed_max_turbo = 100.0f;
		
		gravity = 10.0f;
	}
	
	public void Awake () {
		// Other scripts locate the car with GameObject.Find("Player"), so this name must stay.
		transform.name = "Player";
	}
	
	public IEnumerator  Start () {
		
		// Static fields keep their values between scene loads, so after centring the car in x
		// (twice, 0.1 s apart) Start resets them for the new run.
		transform.position = new Vector3 (0, transform.position.y, transform.position.z);
		yield return new WaitForSeconds (0.1f);
		transform.position = new Vector3 (0, transform.position.y, transform.position.z);
		
		speed = 0;
		crashed = false;
		turbo = false;
		move_horizontal = 0;
		jumping = false;
		braking = false;
	}
	
	public void Update () {
		
		var value_any = true;
		if (Controller.can_play == value_any && crashed == false) {
			
			if (Input.GetMouseButton(0)) {
				// The screen is split at x = 400 pixels: right is turbo, left is braking, and
				// exactly 400 sets neither.
				if (Input.mousePosition.x > 400) {
					turbo = true;
				}
				if (Input.mousePosition.x < 400) {
					braking = true;
				}
			}
			else {
				turbo = false;
				braking = false;
			}
			
			// The brake sound plays once, on the frame of the press, not while the button is held.
			if (Input.GetMouseButtonDown(0)) {
				if (Input.mousePosition.x < 400) {
					GetComponent<AudioSource>().PlayOneShot(audio_brake);
				}
			}
			
			// Example: holding turbo at speed 50 for 0.5 s adds 20, giving 70. Adding stops once
			// speed is at or above speed_max_turbo.
			if (turbo == value_any && braking == false && crashed == false && speed < speed_max_turbo) {
				speed += 40 * Time.deltaTime;
			}
			// Braking removes 140 per second, but only above 20, so braking settles speed near 20
			// instead of stopping the car.
			if (braking == value_any && turbo == false && crashed == false && speed > 20) {
				speed -= 140 * Time.deltaTime;
			}
            // Both flags can be true when a held pointer crosses x = 400, because neither is
            // cleared until release; braking then wins.
            if (braking == value_any && turbo == value_any && crashed == false && speed > 20) {
                speed -= 140 * Time.deltaTime;
            }
			if (speed < 0) { speed = 0; }
			if (turbo == value_any && braking == false && crashed == false) {
				if (speed != 0) {
					speed_max_turbo += 1 * Time.deltaTime;
				}
			}
			
			if (crashed == false) {
				if (mouse == value_any) {
					if (mouse_count > 1.0f) {
						var move = Input.GetAxis("Mouse X") * 3.0f;
						// Lerp at rate 5 smooths turn toward the horizontal mouse movement times
						// 3.
						turn = Mathf.Lerp(turn, move, Time.deltaTime * 5.0f);
					}
					if (Input.GetMouseButton(0)) {
						mouse_count += 10 * Time.deltaTime;
					}
					else {
						mouse_count = 0;
					}
				}
				else {
					var accel_move = -Input.acceleration.x * 10.0f;
					zRot = Mathf.Lerp(zRot, accel_move, Time.deltaTime * 5.0f);
					// Tilt steering scales with speed. Example: zRot 5 at speed 100 gives turn -5,
					// and at speed 50 it gives -2.5.
					turn = -zRot * speed/100;
				}
			}
			else {
				turn = 0;
			}
		}
		
		// After the final checkpoint the car coasts down at 40 per second to 0, whatever can_play
		// is.
		if (CheckPoint_Final.finished == value_any) {
			if (speed > 0.01f) {
				speed -= 40 * Time.deltaTime;
			}
			if (speed < 0) {
				speed = 0;
			}
			move_horizontal = 0;
		}
		
		//Movement
		if (Controller.can_play == value_any) {
			transform.Translate (Vector3.forward * speed * Time.deltaTime);
			
			// Sideways movement is turn × 8 units per second.
			transform.Translate (Vector3.right * turn * 8.0f* Time.deltaTime);
		}
		
		//Look Border
		if (transform.position.x > 8.7f) {
			transform.position = new Vector3 (8.7f, transform.position.y, transform.position.z);
		}
		if (transform.position.x < -8.7f) {
			transform.position = new Vector3 (-8.7f, transform.position.y, transform.position.z);
		}
		
		// Leans the model by writing -turn / 30 straight into the z component of its local
		// rotation quaternion.
		var rot = -turn / 30;
		var local_rotation = player_object.transform.localRotation;
		local_rotation.z = rot;
		player_object.transform.localRotation = local_rotation;
		
		if (Controller.can_play == value_any) {
			can_crash += 20 * Time.deltaTime;
		}
		if (Controller.can_play == false) {
			can_crash = 0;
		}
	}
	
	public void Turbo () {
		turbo = true;
		GetComponent<AudioSource>().PlayOneShot(audio_turbo);
	}
	
	/// <summary>
	/// Adds 100 points and spawns the score effect, but only while play is on.
	/// </summary>
	public void Score_Small () {
		var value_any = true;
		if (Controller.can_play == value_any) {
			Score_Controller.score += 100;
			Instantiate (effect_score_small);
		}
	}
	
	public IEnumerator Crash () {
		var value_any = true;
		// Setting crashed right away makes any later call do nothing. The restart table appears 1
		// s after the explosion.
		if (Controller.can_play == value_any && crashed == false) {
			Controller.can_play = false;
			crashed = true;
			speed = 0;
			Instantiate (audio_crash);
			Instantiate (effect_cracked_screen);
			var effect_explode_clone = Instantiate (effect_explode);
			effect_explode_clone.transform.position = transform.position;
			yield return new WaitForSeconds (1);
			Instantiate (scoretable_restart);
		}
	}
}
