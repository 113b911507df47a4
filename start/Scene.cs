// The game's scene, as the engine would load it: the scripts in src/ on their objects, with blank
// placeholders for art and sound. The start program and the tests load it.
using System;
using UnityEngine;

public static class Scene {
	
	public static GameObject player;
	/// <summary>
	/// These objects are never passed to Engine.Load, so they stay outside Engine.objects and run
	/// no scripts; they serve as prefabs, and only their clones, which Engine.Clone loads, act in
	/// play.
	/// </summary>
	public static GameObject challenger, road_block, road_block_moving, speed_pickup, police_block, police_car, police_animation;
	
	/// <summary>
	/// The parent is set while the object still sits at the origin, so x and z end up relative to
	/// the parent: Front at z 6 sits 6 ahead of its car. A positive width adds a box 2 high, and
	/// width 0 adds none.
	/// </summary>
	public static GameObject Make (string name, string tag = "Untagged", GameObject parent = null, float x = 0, float z = 0, float width = 0, float length = 0) {
		var made = new GameObject (name) { tag = tag };
		made.transform.parent = parent?.transform;
		made.transform.localPosition = new Vector3 (x, 0, z);
		if (width > 0) {
			made.AddComponent<BoxCollider> ().size = new Vector3 (width, 2, length);
		}
		return made;
	}
	
	// A car's hit box, which crashes the player, and its side box, which scores a near miss.
	static void Vehicle (GameObject car) {
		// The body box is 2 wide by 4.5 long, and the side box is 9 wide by 2 long, so a player
		// one lane over at 3.35 touches the sides but not the body.
		Make ("Body", "vehicle", car, width: 2, length: 4.5f).AddComponent<Detector_Back> ();
		Make ("Sides", parent: car, width: 9, length: 2).AddComponent<Detector_Sides> ();
	}
	
	public static void Load (bool mouse) {
		// Clearing first lets the tests and the start program reload a fresh scene; the scripts'
		// statics are left as they are.
		Engine.Clear ();
		var controller = Make ("Controller");
		controller.AddComponent<Controller> ();
		controller.AddComponent<Score_Controller> ();
		var checkpoint = Make ("CheckPoint_Final", z: 5000, width: 40, length: 2);
		checkpoint.AddComponent<CheckPoint_Final> ();
		
		player = Make ("Player", "player", width: 2, length: 4.5f);
		player.AddComponent<AudioSource> ();
		var driver = player.AddComponent<Player> ();
		player.AddComponent<Player_Sound> ();
		// True steers by mouse; the start program passes false only when it is given --tilt.
		driver.mouse = mouse;
		driver.player_object = Make ("Body", parent: player);
		for (var i = 0; i < 4; i++) {
			Make ("Wheel", parent: driver.player_object).AddComponent<Player_Wheels> ();
		}
		var siren = player.AddComponent<Siren> ();
		siren.siren_blue = Make ("Siren_Blue", parent: player);
		siren.siren_blue.AddComponent<Renderer> ();
		siren.siren_red = Make ("Siren_Red", parent: player);
		siren.siren_red.AddComponent<Renderer> ();
		driver.scoretable_restart = Make ("Restart_Table");
		driver.audio_crash = Make ("Crash_Sound");
		driver.effect_explode = Make ("Explosion");
		driver.effect_score_small = Make ("Score_Effect");
		driver.effect_cracked_screen = Make ("Cracked_Screen");
		driver.audio_brake = new AudioClip { name = "Brake" };
		driver.audio_turbo = new AudioClip { name = "Turbo" };
		
		var button = Make ("Button_Siren");
		button.AddComponent<AudioSource> ();
		button.AddComponent<Button_Siren> ();
		var camera = Make ("Camera");
		camera.AddComponent<camera_point> ();
		
		challenger = Make ("Challenger", "challenger", width: 2, length: 4.5f);
		var car = challenger.AddComponent<Challenger> ();
		(car.lane_01, car.lane_02, car.lane_03, car.lane_04, car.lane_05) = (-6.7f, -3.35f, 0, 3.35f, 6.7f);
		Vehicle (challenger);
		Make ("Front", parent: challenger, z: 6, width: 1, length: 4).AddComponent<Detector_Front> ();
		
		road_block = Make ("RoadBlock", "vehicle", width: 4, length: 30);
		var block = road_block.AddComponent<RoadBlock> ();
		(block.free_lane_option_01, block.free_lane_option_02, block.free_lane_option_03) = (1, 3, 5);
		Make ("Barrier", "vehicle", road_block, width: 4, length: 2).AddComponent<Detector_Back> ();
		
		road_block_moving = Make ("RoadBlock_Moving", "vehicle");
		var moving = road_block_moving.AddComponent<RoadBlock_Moving> ();
		(moving.x_left, moving.x_right) = (-2, 2);
		moving.obj = Make ("Barrier", "vehicle", road_block_moving, width: 4, length: 2);
		moving.obj.AddComponent<Detector_Back> ();
		
		speed_pickup = Make ("Speed", width: 3, length: 3);
		speed_pickup.AddComponent<Speed> ();
		
		police_car = Make ("Police", "vehicle");
		police_car.AddComponent<Police> ().score = Make ("Police_Score");
		Vehicle (police_car);
		police_block = Make ("Police_Block");
		police_block.AddComponent<Police_Block> ();
		for (var i = 0; i < 2; i++) {
			// Two creators 15 apart, each holding the police car prefab as its only entry.
			Make ("Police_Creator", parent: police_block, z: 15 * i).AddComponent<Police_Creator> ().@object = new[] { police_car };
		}
		police_animation = Make ("Police_Animation");
		police_animation.AddComponent<Police_Animation_Parent> ();
		Vehicle (Make ("Police_Car", "vehicle", police_animation));
		
		var creator = Make ("RoadBlock_Creator").AddComponent<RoadBlock_Creator> ();
		(creator.position_01, creator.position_02, creator.position_03, creator.position_04) = (-6.65f, -2.35f, 2.27f, 6.57f);
		// Fourteen entries, with the challenger five times; the spawner test expects object_qty to
		// reach 14.
		creator.@object = new[] { challenger, speed_pickup, road_block, challenger, road_block_moving, police_animation, challenger,
			police_block, road_block, speed_pickup, challenger, road_block_moving, police_block, challenger };
		
		// The roots load last, after every field is wired, so Awake sees the finished objects;
		// children go in with their roots.
		foreach (var root in new[] { controller, checkpoint, player, button, camera, creator.gameObject }) {
			Engine.Load (root);
		}
	}
	
	public static void Hold (float x, float mouse_x) {
		Input.mouseHeld = true;
		// Set here and seen on the next Tick, where a hold that follows no hold counts as a press.
		Input.mousePosition = new Vector3 (x, 0, 0);
		Input.mouseX = mouse_x;
	}
	
	// Runs the frame step at 60 frames a second.
	public static void Run (float seconds) {
		// Frames are rounded: 0.2 s is 12 frames, 0.05 s is 3 and 1/60 s is 1.
		for (var i = 0; i < Math.Round (seconds * 60); i++) {
			Engine.Tick (1 / 60f);
		}
	}
}
