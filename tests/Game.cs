using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the levels as the start builds them, a frame of 0.02 s at a time; what is printed, sounds among
/// it, is kept in heard.
/// </summary>
static class Game {
	public static StringWriter heard;
	
	public static void Level (int level) {
		Levels.Register();
		Engine.quit = false;
		Game.heard = new StringWriter();
		Console.SetOut(Game.heard);
		Engine.Load(level);
		Game.Frame();
	}
	
	/// <summary>
	/// What was printed since the last call.
	/// </summary>
	public static string Heard () {
		string said = Game.heard.ToString();
		Game.heard.GetStringBuilder().Clear();
		return said;
	}
	
	public static void Frame () {
		Engine.Frame(0.02f);
	}
	
	public static void Wait (float seconds) {
		for(int i = 0; i<Math.Round(seconds / 0.02f); i++){
			Game.Frame();
		}
	}
	
	/// <summary>
	/// Runs frames until the condition holds, for at most ten seconds.
	/// </summary>
	public static void Until (Func<bool> condition) {
		for(int i = 0; i<500 && !condition(); i++){
			Game.Frame();
		}
		Assert.True(condition());
	}
	
	public static T Get<T> (string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}
	
	public static void Click () {
		Input.PressMouseButton(0);
		Game.Frame();
	}
	
	public static void Touch (string a, string b) {
		Engine.Touch(Game.Get<Collider>(a), Game.Get<Collider>(b));
		Game.Frame();
	}
	
	public static void Wheel (float turn) {
		Input.SetAxis("Next Weapon", turn);
		Game.Frame();
	}
	
	public static void Go (string target, float distance) {
		Assert.True(Program.Go(GameObject.Find(target).transform, distance));
	}
	
	/// <summary>
	/// Picks up the gun and turns the wheel until the revolver is drawn.
	/// </summary>
	public static Revolver DrawRevolver () {
		Game.Touch("Player", "GunPickup");
		Game.Wheel(1);
		Game.Wait(1);
		Revolver revolver = (Revolver)Player.player.revolver;
		Assert.True(revolver.weaponReady);
		return revolver;
	}
	
	public static string Status { get { return Player.player.hud.statusText.text; } }
	
	public static int BloodTrails { get { return Player.player.bloodParent.Cast<Transform>().Count(); } }
}
