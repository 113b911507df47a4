// The start program: does the engine player's part. Loads the scene, takes typed commands as the
// player's input, runs the frame step and prints the state after each command.
using System;
using System.Globalization;
using UnityEngine;

const string usage = "commands: hold X SECONDS [MOUSE_X] | release SECONDS | tilt X SECONDS | siren | list | quit";
Scene.Load (Array.IndexOf (args, "--tilt") < 0);
Console.WriteLine (usage);
string line;
while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
	var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	float Number (int i) => float.Parse (words[i], CultureInfo.InvariantCulture);
	try {
		switch (words[0]) {
			case "hold": Scene.Hold (Number (1), words.Length > 3 ? Number (3) : 0); Scene.Run (Number (2)); break;
			case "release": Input.mouseHeld = false; Input.mouseX = 0; Scene.Run (Number (1)); break;
			case "tilt": Input.acceleration = new Vector3 (Number (1), 0, 0); Scene.Run (Number (2)); break;
			// The button is pressed, then the lights get one poll (0.2 s) to follow.
			case "siren": GameObject.Find ("Button_Siren").GetComponent<Button_Siren> ().Siren (); Scene.Run (0.2f); break;
			case "list":
				foreach (var o in Engine.objects.FindAll (o => o.transform.parent == null)) {
					Console.WriteLine ($"  {o.name} ({o.tag}) x={o.transform.position.x:0.00} z={o.transform.position.z:0.00}");
				}
				break;
			default: throw new FormatException ();
		}
	}
	catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
		Console.WriteLine (usage);
		continue;
	}
	var position = Scene.player.transform.position;
	var lights = Scene.player.GetComponent<Siren> ().siren_blue.GetComponent<Renderer> ().enabled;
	Console.WriteLine ($"t={Engine.time:0.00} speed={Player.speed:0.0} x={position.x:0.00} z={position.z:0.00} score={Score_Controller.score} " +
		$"can_play={Controller.can_play} crashed={Player.crashed} finished={CheckPoint_Final.finished} siren={Button_Siren.siren} lights={lights}");
}
