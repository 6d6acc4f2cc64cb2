/*
 * Checks level 1's world pieces: blood trails from a shot ragdoll, dirt clods from shots at the
 * ground, the pickups and their spotlights, the level end flash, the HUD status fade, the web
 * player notice and its redirect to the menu, and the Escape and Jump keys.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests {
	[Fact]
	public void A_shot_ragdoll_bleeds_and_a_trail_drips_until_it_lands_or_its_budget_is_spent_then_fades () {
		Game.Level(1);
		Game.DrawRevolver();
		// Health 0 plus one frame turns the raptor into the ragdoll that is shot below.
		Game.Get<CubeaRaptor>("Raptor").health = 0;
		Game.Frame();
		Game.Go("Ragdoll(Clone)", 6);
		Game.Click();
		Assert.InRange(Game.BloodTrails, 1, 7);
		BloodTrail landed = Engine.Components<BloodTrail>()[0];
		// A second trail, made one unit up, never touches anything and so must spend its whole
		// budget.
		BloodTrail flying = (UnityEngine.Object.Instantiate(Player.player.bloodTrailPrefab, Vector3.up, Quaternion.identity) as Transform).GetComponent<BloodTrail>();
		Game.Wait(0.5f);
		int drops = landed.transform.Cast<Transform>().Count();
		Assert.True(drops > 0);
		// Touching the terrain stops the first trail, so 17 s later it has no more drops.
		Engine.Touch(landed.collider, Game.Get<Collider>("Terrain"));
		Game.Wait(17);
		Assert.Equal(drops, landed.transform.Cast<Transform>().Count());
		// The untouched trail stops at 30 drops, then turns off its own collider and its first
		// drop's, and is finally destroyed.
		Assert.Equal(30, flying.transform.Cast<Transform>().Count());
		Assert.True(flying.collider.enabled);
		Game.Until(() => !flying.collider.enabled);
		Assert.False(flying.transform.GetChild(0).collider.enabled);
		Game.Until(() => !flying);
	}
	
	[Fact]
	public void A_shot_at_the_ground_leaves_a_dirt_clod_there_that_throws_its_bits_and_goes_after_its_time () {
		Game.Level(1);
		Game.DrawRevolver();
		Game.Go("Terrain", 5);
		Game.Click();
		GameObject clod = GameObject.Find("DirtClod(Clone)");
		Assert.Same(Game.Get<Transform>("Terrain"), clod.transform.parent);
		// The clod sits where the ray met the ground, at height 0, as a child of the terrain.
		Assert.Equal(0, clod.transform.position.y, 3);
		Game.Frame();
		foreach(Transform bit in clod.transform.GetChild(0)){
			Assert.True(bit.rigidbody.velocity.y > 3);
		}
		Game.Wait(clod.GetComponent<DirtClodFromBullet>().timeToLive);
		Assert.False(clod);
	}
	
	[Fact]
	public void Each_pickup_gives_its_goodie_once_and_goes () {
		Game.Level(1);
		Assert.Equal(1, Game.Get<Transform>("ArmorPickup").position.y, 3);
		void TouchTwice (string pickup) {
			Engine.Touch(Game.Get<Collider>("Player"), Game.Get<Collider>(pickup));
			Engine.Touch(Game.Get<Collider>("Player"), Game.Get<Collider>(pickup));
		}
		TouchTwice("ArmorPickup");
		TouchTwice("GunPickup");
		Assert.Equal("Picked up revolver", Game.Status);
		TouchTwice("BulletsPickup");
		Assert.Equal("Bullets", Game.Status);
		Game.Frame();
		Assert.Equal(1, Player.player.armor);
		Assert.Equal("1", Player.player.hud.armorText.text);
		Assert.Equal(new Weapon[] { Player.player.fist, Player.player.revolver }, Player.player.weaponList);
		// 24 spare rounds plus the bullets pickup's 12 makes 36.
		Assert.Equal(36, Player.player.revolver.ammo);
		string heard = Game.Heard();
		// Six touches of three pickups give two armour pickup sounds, plus the gun's own sound.
		Assert.Equal(2, heard.Split("sound: armour pickup").Length - 1);
		Assert.Contains("sound: gun pickup", heard);
		Assert.False(GameObject.Find("BulletsPickup"));
		Light spotlight = Game.Get<Light>("BulletsSpotlight");
		// At 1 s the bullets spotlight still shines near 1 and the armour text is fading; by 2.1 s
		// the text is off and only the bullets spotlight has gone.
		Game.Wait(1);
		Assert.InRange(spotlight.intensity, 0.9f, 1.1f);
		Assert.True(Player.player.hud.armorText.color.a < 1);
		Game.Wait(1.1f);
		Assert.False(Player.player.hud.armorText.enabled);
		Assert.False(spotlight);
		Assert.True(GameObject.Find("ArmorSpotlight"));
	}
	
	[Fact]
	public void The_level_end_says_well_done_with_a_white_flash () {
		Game.Level(1);
		Game.Touch("Player", "LevelEnd");
		Assert.Equal("Well done!", Game.Status);
		Renderer screen = Game.Get<Renderer>("ScreenFader");
		Assert.True(screen.enabled);
		// Green 1 marks the white flash, where a bite gives green 0.
		Assert.Equal(1, screen.material.color.g);
	}
	
	[Fact]
	public void The_status_fades_in_holds_and_fades_out_its_shadow_follows_and_health_shows_every_frame () {
		Game.Level(1);
		GUIText status = Player.player.hud.statusText;
		GUIText shadow = Game.Get<GUIText>("StatusShadow");
		Assert.False(shadow.enabled);
		Player.player.hud.SetNewStatus("Bullets");
		// 13 frames put the alpha near 0.5; by 3.26 s the status is fully shown, at 4.02 s it is
		// fading, and by 4.52 s it is gone along with its shadow.
		Game.Wait(0.26f);
		Assert.InRange(status.color.a, 0.4f, 0.6f);
		Assert.True(shadow.enabled);
		Assert.Equal("Bullets", shadow.text);
		Assert.Equal(status.color.a, shadow.color.a);
		Assert.Equal(0, shadow.color.r);
		Game.Wait(3);
		Assert.True(status.color.a > 0.9f);
		Game.Wait(0.76f);
		Assert.InRange(status.color.a, 0.2f, 0.8f);
		Game.Wait(0.5f);
		Assert.False(status.enabled);
		Assert.False(shadow.enabled);
		Player.player.health = 42;
		Game.Frame();
		Assert.Equal("42", Player.player.hud.healthText.text);
	}
	
	[Fact]
	public void A_web_player_elsewhere_shows_the_notice_9_s_of_every_34_a_standalone_never_and_a_copy_goes_to_the_menu () {
		Game.Level(1);
		Game.Wait(26);
		Assert.Empty(GUI.boxTexts);
		try {
			Application.isWebPlayer = true;
			Application.absoluteURL = "http://elsewhere.example/webplayer.unity3d";
			// After loading, the web player's notice appears between 24.9 s and 25.1 s and goes
			// between 33.8 s and 34.1 s, so it lasts about 9 s.
			Game.Level(1);
			Game.Wait(24.9f);
			Assert.Empty(GUI.boxTexts);
			Game.Wait(0.2f);
			Assert.Single(GUI.boxTexts);
			Game.Wait(8.7f);
			Assert.Single(GUI.boxTexts);
			Game.Wait(0.3f);
			Assert.Empty(GUI.boxTexts);
			Application.genuineCheckAvailable = true;
			Application.genuine = false;
			Game.Level(1);
			// A failed genuine check sends loading back to level 0.
			Assert.Equal(0, Application.loadedLevel);
		}
		finally {
			// Application's flags are static and outlive this case, so they are reset even when an
			// assert fails.
			Application.isWebPlayer = Application.genuineCheckAvailable = false;
			Application.genuine = true;
			Application.absoluteURL = "";
		}
	}
	
	[Fact]
	public void Escape_quits_and_Jump_plays_a_jump_sound_only_while_the_player_has_control () {
		Game.Level(1);
		Input.PressButton("Jump");
		Game.Frame();
		Assert.Contains("sound: jump", Game.Heard());
		Player.player.motorControl.canControl = false;
		Input.PressButton("Jump");
		Game.Frame();
		Assert.DoesNotContain("sound: jump", Game.Heard());
		Assert.False(Engine.quit);
		Input.PressKey(KeyCode.Escape);
		Game.Frame();
		Assert.True(Engine.quit);
	}
}
