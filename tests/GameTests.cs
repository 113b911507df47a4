/*
 * Plays the game's scripts through the scene and frame step, one scenario a test. The constructor
 * gives each test an emptied PlayerPrefs file, a zero Player.speed and a fresh scene with mouse
 * steering. A test then sets input with Scene.Hold or Cruise, places clones of the scene's prefabs
 * with Spawn, advances frames with Scene.Run and asserts on the scripts' statics, positions and
 * object counts found by name.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test loads the start program's scene and plays it through the engine stand-in's frame step.
public class GameTests {
	
	/// <summary>
	/// Static, so one temporary file serves all tests; each test's constructor empties it, so
	/// nothing saved in one test reaches the next.
	/// </summary>
	static readonly string prefs = Path.GetTempFileName ();
	
	public GameTests () {
		PlayerPrefs.path = prefs;
		File.WriteAllText (prefs, "");
		// As in a new process: the last test's speed would otherwise move the car until Player.Start.
		Player.speed = 0;
		// True gives steering by mouse, as the start program does without --tilt.
		Scene.Load (true);
	}
	
	/// <summary>
	/// Instantiate loads the clone, but its Start waits for the next frame, so the position set
	/// here is in place before any of its scripts run; with the player at z 0, a z_ahead of 20
	/// gives z 20.
	/// </summary>
	static GameObject Spawn (GameObject prefab, float x, float z_ahead) {
		var spawned = Object.Instantiate (prefab);
		spawned.transform.position = new Vector3 (x, 0, Scene.player.transform.position.z + z_ahead);
		return spawned;
	}
	
	/// <summary>
	/// Only live objects count: prefabs were never loaded, clones keep the prefab's name, and
	/// destroyed objects leave at the end of their frame.
	/// </summary>
	static int Count (string name) => Engine.objects.Count (o => o.name == name);
	
	// Starts play and holds the speed steady (a touch at x 400 neither accelerates nor brakes).
	static void Cruise (float speed) {
		// 0.2 s is 12 frames, so each script's Start has run before the speed is set.
		Scene.Run (0.2f);
		Player.speed = speed;
		Scene.Hold (400, 0);
	}
	
	[Fact]
	public void Start_lets_play_begin_centres_the_player_and_attaches_the_camera () {
		Scene.player.transform.position = new Vector3 (5, 0, 0);
		Player.crashed = true;
		Scene.Run (0.2f);
		Assert.True (Controller.can_play);
		Assert.Equal (0, Scene.player.transform.position.x);
		Assert.False (Player.crashed);
		Assert.Same (Scene.player.transform, GameObject.Find ("Camera").transform.parent);
	}
	
	[Fact]
	public void Drive_accelerates_right_of_400_and_brakes_left_of_it () {
		Scene.Run (0.2f);
		Scene.Hold (600, 0);
		Scene.Run (2);
		// Accelerating for 2 s gives a speed near 80; the pitch follows it at 0.014 per unit, to
		// three places.
		Assert.InRange (Player.speed, 79, 81);
		Assert.InRange (Scene.player.transform.position.z, 70, 90);
		Assert.Equal (Player.speed * 0.014f, Scene.player.GetComponent<AudioSource> ().pitch, 3);
		// Over 1000 only because the stub sums rotations without wrapping.
		Assert.True (GameObject.Find ("Wheel").transform.eulerAngles.x > 1000);
		
		// A release frame is needed first: a hold straight after a hold gives no press, so
		// GetMouseButtonDown would never see the brake touch.
		Input.mouseHeld = false;
		Scene.Run (0.1f);
		Scene.Hold (100, 0);
		Scene.Run (0.25f);
		Assert.Equal ("Brake", Scene.player.GetComponent<AudioSource> ().lastOneShot.name);
		Assert.InRange (Player.speed, 40, 50);
	}
	
	[Fact]
	public void Throttle_rules_braking_stops_at_20_and_a_touch_at_400_keeps_the_speed () {
		Cruise (50);
		Scene.Run (1);
		Assert.Equal (50, Player.speed);
		Scene.Hold (100, 0);
		Scene.Run (2);
		// The lower bound allows one frame's step of 140/60, about 2.33, past 20.
		Assert.InRange (Player.speed, 20 - 140 / 60f, 20);
	}
	
	[Fact]
	public void Steer_by_mouse_after_a_tenth_of_a_second_or_by_tilt_and_stays_within_8_7 () {
		Cruise (50);
		Scene.Hold (400, 1);
		// 3 frames, less than a tenth of a second, so x has not moved yet.
		Scene.Run (0.05f);
		Assert.Equal (0, Scene.player.transform.position.x);
		Scene.Run (2);
		Assert.Equal (8.7f, Scene.player.transform.position.x);
		Assert.True (Scene.player.GetComponent<Player> ().player_object.transform.localRotation.z < 0);
		
		// Reloading with false switches to tilt steering; Engine.Clear also zeroes the mouse
		// input.
		Scene.Load (false);
		Cruise (50);
		Input.acceleration = new Vector3 (-0.5f, 0, 0);
		Scene.Run (3);
		Assert.Equal (-8.7f, Scene.player.transform.position.x);
	}
	
	[Fact]
	public void Speed_pickup_sits_in_a_lane_and_gives_the_player_turbo () {
		Cruise (0);
		var pickup = Spawn (Scene.speed_pickup, 0, 0);
		Scene.Run (0.05f);
		var x = pickup.transform.position.x;
		Assert.Contains (x, new[] { -6.7f, 0, 6.7f });
		// The player's 2 by 4.5 box now overlaps the 3 by 3 pickup at the same x and z, so the
		// next frame raises the trigger.
		Scene.player.transform.position = new Vector3 (x, 0, 0);
		Scene.Run (0.05f);
		Assert.True (Player.turbo);
		Assert.Equal ("Turbo", Scene.player.GetComponent<AudioSource> ().lastOneShot.name);
	}
	
	[Fact]
	public void Passing_a_car_in_the_next_lane_scores_100_once_per_car () {
		Cruise (100);
		// One lane right of the player at x 0: twice the x gap, 6.7, is under 9 + 2, so the side
		// box overlaps, but not under 2 + 2, so the body box never does.
		var car = Spawn (Scene.challenger, 3.35f, 20);
		Scene.Run (1);
		Assert.Equal (100, Score_Controller.score);
		Assert.True (Controller.can_play);
		Assert.Equal (1, Count ("Score_Effect"));
		
		// Put 20 behind the same car again; passing it a second time must add nothing.
		Scene.player.transform.position = new Vector3 (0, 0, car.transform.position.z - 20);
		Scene.Run (1);
		Assert.Equal (100, Score_Controller.score);
	}
	
	[Fact]
	public void Crash_stops_play_once_and_shows_the_restart_table_a_second_later () {
		Cruise (100);
		// At 100 a second the player covers the 20 units well within 0.5 s.
		Spawn (Scene.road_block, 0, 20);
		Scene.Run (0.5f);
		Assert.True (Player.crashed);
		Assert.False (Controller.can_play);
		Assert.Equal (0, Player.speed);
		Assert.Equal (1, Count ("Crash_Sound"));
		Assert.Equal (1, Count ("Cracked_Screen"));
		Assert.Equal (Scene.player.transform.position.z, GameObject.Find ("Explosion").transform.position.z);
		Assert.Equal (0, Count ("Restart_Table"));
		var camera = GameObject.Find ("Camera").transform;
		var camera_z = camera.position.z;
		
		// A second block on the player and full throttle must not crash it again: still one
		// explosion and speed 0.
		Spawn (Scene.road_block, 0, 0);
		Scene.Hold (600, 0);
		Scene.Run (1);
		Assert.Equal (1, Count ("Restart_Table"));
		Assert.Equal (1, Count ("Explosion"));
		Assert.Equal (0, Player.speed);
		Assert.True (camera.position.z > camera_z + 10);
	}
	
	[Fact]
	public void Finish_line_sets_finished_and_the_car_coasts_to_0 () {
		Cruise (60);
		// The 4.5-long player and the 2-long checkpoint overlap once the z gap drops under 3.25,
		// which 60 a second reaches from 10 in about 0.11 s.
		Scene.player.transform.position = new Vector3 (0, 0, 4990);
		Scene.Run (0.5f);
		Assert.True (CheckPoint_Final.finished);
		Assert.InRange (Player.speed, 30, 50);
		Scene.Run (2);
		Assert.Equal (0, Player.speed);
	}
	
	[Fact]
	public void Spawner_runs_ahead_and_spawns_in_a_lane_every_250_to_280_units () {
		Cruise (100);
		// 3.2 s at 100 a second is 320 units driven.
		Scene.Run (3.2f);
		var creator = GameObject.Find ("RoadBlock_Creator").transform;
		Assert.InRange (creator.position.z - Scene.player.transform.position.z, 295, 305);
		Assert.Equal (1, Count ("Challenger"));
		Scene.Run (0.45f);
		Assert.Equal (2, Count ("Challenger"));
		var spawned = Engine.objects.Last (o => o.name == "Challenger").transform.position;
		Assert.Equal (creator.position.x, spawned.x);
		Assert.Contains (spawned.x, new[] { -6.65f, -2.35f, 2.27f, 6.57f });
		Assert.InRange (spawned.z - Scene.player.transform.position.z, 250, 310);
	}
	
	[Fact]
	public void Spawner_rules_nothing_below_80_or_while_a_police_block_is_alive_and_at_most_14_prefabs () {
		Cruise (79);
		// Neither 10 s at 79 nor 10 s at 100 with the police block flag forced on may spawn a
		// challenger, though the spawner keeps moving ahead.
		Scene.Run (10);
		Player.speed = 100;
		Police_Block.police_block = true;
		Scene.Run (10);
		Assert.Equal (0, Count ("Challenger"));
		Assert.True (GameObject.Find ("RoadBlock_Creator").transform.position.z > 2000);
		Player.speed = 0;
		// With the player stopped for 40 s, the count must end at exactly 14, the length of the
		// scene's list.
		Scene.Run (40);
		Assert.Equal (14, GameObject.Find ("RoadBlock_Creator").GetComponent<RoadBlock_Creator> ().object_qty);
	}
	
	[Fact]
	public void Road_block_sends_a_challenger_to_one_of_its_free_lanes () {
		Cruise (0);
		// Both are in lane_02 at x -3.35, with the challenger 30 behind the block and the player
		// standing still.
		Spawn (Scene.road_block, -3.35f, 60);
		var car = Spawn (Scene.challenger, -3.35f, 30);
		Scene.Run (3);
		Assert.Contains (car.GetComponent<Challenger> ().position_x, new[] { -6.7f, 0, 6.7f });
		// Precision 0: the car's x must round to the same whole number as its target.
		Assert.Equal (car.GetComponent<Challenger> ().position_x, car.transform.position.x, 0);
	}
	
	[Fact]
	public void Challenger_drives_on_and_slows_behind_a_vehicle () {
		Cruise (0);
		// The cars are 8 apart in one lane: the rear car's Front box spans 34 to 38, overlapping
		// the front car's body at 35.75 to 40.25. The test expects the rear speed halved once, to
		// 20, while 40 a second for 0.5 s takes the front car from 38 to 58.
		var ahead = Spawn (Scene.challenger, 0, 38);
		var behind = Spawn (Scene.challenger, 0, 30);
		Scene.Run (0.5f);
		Assert.Equal (20, behind.GetComponent<Challenger> ().speed);
		Assert.Equal (40, ahead.GetComponent<Challenger> ().speed);
		Assert.InRange (ahead.transform.position.z, 57, 59);
	}
	
	[Fact]
	public void Moving_road_block_starts_between_its_bounds_slides_and_reverses () {
		Cruise (0);
		var block = Spawn (Scene.road_block_moving, 0, 50).GetComponent<RoadBlock_Moving> ();
		Scene.Run (0.05f);
		Assert.InRange (block.obj.transform.localPosition.x, -2, 2);
		// Placed 0.1 from x_right while moving right, so within a second it must turn back.
		block.right = true;
		block.obj.transform.localPosition = new Vector3 (1.9f, 0, 0);
		Scene.Run (1);
		Assert.False (block.right);
		Scene.Run (1);
		Assert.True (block.obj.transform.localPosition.x < 1.9f);
	}
	
	[Fact]
	public void Police_block_spawns_its_cars_moves_400_ahead_and_clears_120_behind () {
		Cruise (0);
		// From 300 ahead, the block must end at 700, 400 further on, with its two creators
		// replaced by two police cars.
		var block = Spawn (Scene.police_block, 0, 300);
		Scene.Run (0.2f);
		Assert.True (Police_Block.police_block);
		Assert.Equal (2, Count ("Police"));
		Assert.Equal (0, Count ("Police_Creator"));
		Assert.Equal (700, block.transform.position.z);
		// 821 is 121 past the block at 700, just over the 120 that clears it.
		Scene.player.transform.position = new Vector3 (0, 0, 821);
		Scene.Run (0.05f);
		Assert.False (Police_Block.police_block);
		Assert.Equal (0, Count ("Police_Block"));
	}
	
	[Fact]
	public void Police_car_drives_80_steers_to_the_player_and_is_removed_80_behind () {
		Cruise (0);
		var police = Spawn (Scene.police_car, 0, 20);
		var carrier = Spawn (Scene.police_animation, 0, 0);
		Scene.Run (0.05f);
		// position is 1-based, into the spawner's four x values.
		var lane_x = new[] { -6.65f, -2.35f, 2.27f, 6.57f }[police.GetComponent<Police> ().position - 1];
		// 0.3 s in all: at the expected 80 a second, both move 24, the police car from 20 to 44
		// and the carrier from 0 to 24.
		Scene.Run (0.25f);
		Assert.InRange (police.transform.position.z, 42, 46);
		Assert.InRange (carrier.transform.position.z, 22, 26);
		Assert.True (System.Math.Abs (police.transform.position.x) < System.Math.Abs (lane_x));
		
		// 78 behind keeps the police car; 82 removes it and leaves a Police_Score object.
		Scene.player.transform.position = new Vector3 (0, 0, police.transform.position.z + 78);
		Scene.Run (0.05f);
		Assert.Equal (1, Count ("Police"));
		Scene.player.transform.position = new Vector3 (0, 0, police.transform.position.z + 82);
		Scene.Run (0.05f);
		Assert.Equal (0, Count ("Police"));
		Assert.Equal (1, Count ("Police_Score"));
	}
	
	[Fact]
	public void Siren_button_toggles_the_sound_and_lights_and_the_next_start_applies_it () {
		Scene.Run (0.2f);
		var button = GameObject.Find ("Button_Siren");
		Assert.False (button.GetComponent<AudioSource> ().isPlaying);
		button.GetComponent<Button_Siren> ().Siren ();
		Scene.Run (0.25f);
		Assert.True (button.GetComponent<AudioSource> ().isPlaying);
		Assert.True (GameObject.Find ("Siren_Red").GetComponent<Renderer> ().enabled);
		
		// Engine.Clear empties the scene but not the PlayerPrefs file or the scripts' statics, and
		// the new scene must start with the siren sound and lights on.
		Scene.Load (true);
		Scene.Run (0.05f);
		Assert.True (GameObject.Find ("Button_Siren").GetComponent<AudioSource> ().isPlaying);
		Assert.True (GameObject.Find ("Siren_Blue").GetComponent<Renderer> ().enabled);
	}
	
	[Fact]
	public void Camera_holds_its_place_behind_the_car_and_shakes_with_turbo () {
		Cruise (90);
		Scene.Run (0.1f);
		var camera = GameObject.Find ("Camera").transform;
		// Once parented to the player, the camera sits at this local offset.
		Assert.Equal (new[] { 0, 2.15f, 0.88f }, new[] { camera.localPosition.x, camera.localPosition.y, camera.localPosition.z });
		Scene.Hold (600, 0);
		// Samples the camera height each frame for 10 frames while accelerating: all must be
		// within 0.01 of 2.15 and at least one above it.
		var heights = Enumerable.Range (0, 10).Select (i => { Scene.Run (1 / 60f); return camera.localPosition.y; }).ToList ();
		Assert.All (heights, y => Assert.InRange (y, 2.15f, 2.16f));
		Assert.Contains (heights, y => y > 2.15f);
	}
}
