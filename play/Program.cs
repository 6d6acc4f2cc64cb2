using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: registers the game's levels with the engine stand-in, loads level 0 and plays it from
/// commands typed one a line. Each command is followed by a frame and a print of what the screen shows.
/// </summary>
public static class Program {
	const float frameTime = 0.02f;
	static readonly string[] buttons = { "Jump", "Reload" };
	static readonly string[] axes = { "Next Weapon" };
	
	public static void Main () {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Levels.Register();
		Engine.Load(0);
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null){
			int level = Application.loadedLevel;
			int frames = Program.Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			for(int i = 0; i<frames && !Engine.quit; i++){
				Engine.Frame(Program.frameTime);
			}
			// A level that has just been built hasn't run a frame yet, so there is nothing on the screen.
			if(level != Application.loadedLevel){
				Console.WriteLine("  (level " + Application.loadedLevel + " loaded)");
			}
			else if(frames > 0){
				Program.Show();
			}
		}
	}
	
	/// <summary>
	/// Feeds one command to the engine and returns how many frames it takes; one that can't be done says so
	/// and takes none.
	/// </summary>
	static int Command (string[] words) {
		if(words.Length == 0){
			return 0;
		}
		string rest = string.Join(" ", words, 1, words.Length - 1);
		string named = string.Join(" ", words, 1, Math.Max(0, words.Length - 2));
		float number;
		bool numbered = float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		KeyCode key;
		switch(words[0]){
			case "wait":
				if(numbered){
					return Math.Max(1, (int)Math.Round(number / Program.frameTime));
				}
				break;
			case "click":
				Input.PressMouseButton(0);
				return 1;
			case "hover":
				GameObject hovered = Program.Find(rest);
				if(!hovered){
					return 0;
				}
				Input.mouseOver = hovered;
				return 1;
			case "key":
				if(Enum.TryParse(rest, true, out key)){
					Input.PressKey(key);
					return 1;
				}
				Console.WriteLine("no such key: " + rest);
				return 0;
			case "button":
				if(Array.IndexOf(Program.buttons, rest) >= 0){
					Input.PressButton(rest);
					return 1;
				}
				Console.WriteLine("no such button: " + rest + " (there are " + string.Join(", ", Program.buttons) + ")");
				return 0;
			case "axis":
				if(numbered && Array.IndexOf(Program.axes, named) >= 0){
					Input.SetAxis(named, number);
					return 1;
				}
				Console.WriteLine("no such axis: " + named + " (there is " + string.Join(", ", Program.axes) + ")");
				return 0;
			case "go":
				GameObject target = Program.Find(named);
				return numbered && target && Program.Go(target.transform, number) ? 1 : 0;
			case "touch":
				GameObject a = Program.Find(words.Length > 1 ? words[1] : "");
				GameObject b = Program.Find(words.Length > 2 ? words[2] : "");
				if(!a || !b){
					return 0;
				}
				if(!a.GetComponent<Collider>() || !b.GetComponent<Collider>()){
					Console.WriteLine("both need a collider to touch");
					return 0;
				}
				Engine.Touch(a.GetComponent<Collider>(), b.GetComponent<Collider>());
				return 1;
		}
		Console.WriteLine("unknown command: " + string.Join(" ", words));
		return 0;
	}
	
	static GameObject Find (string name) {
		GameObject found = GameObject.Find(name);
		if(!found){
			Console.WriteLine("nothing here is called " + name);
		}
		return found;
	}
	
	/// <summary>
	/// The player stands distance units from the target, on its own level, facing it.
	/// </summary>
	public static bool Go (Transform target, float distance) {
		if(!Player.player || !Player.player.GetComponent<CharacterMotor>().canControl){
			Console.WriteLine("no player can move now");
			return false;
		}
		Transform body = Player.player.transform;
		Vector3 away = body.position - target.position;
		away.y = 0;
		away.Normalize();
		Vector3 spot = target.position + away * distance;
		spot.y = body.position.y;
		body.position = spot;
		body.LookAt(target.position);
		return true;
	}
	
	static void Show () {
		foreach(GUIText text in Engine.Components<GUIText>()){
			if(text.enabled && !text.GetComponent<BackGroundText>()){
				Console.WriteLine("  [{0}] {1} (alpha {2:0.00})", text.name, text.text, text.color.a);
			}
		}
		foreach(GUITexture texture in Engine.Components<GUITexture>()){
			if(texture.enabled){
				Console.WriteLine("  [{0}] shown", texture.name);
			}
		}
		foreach(ScreenFader fader in Engine.Components<ScreenFader>()){
			if(fader.renderer.enabled){
				Console.WriteLine("  [screen] tinted " + fader.renderer.material.color);
			}
		}
		foreach(string box in GUI.boxTexts){
			Console.WriteLine("  [box] " + box);
		}
	}
}
