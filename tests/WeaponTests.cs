/*
 * Checks level 1's two weapons: the fist's swing and punch, switching weapons with the wheel, and
 * the revolver's shot and reloads, reading health, ammo and the HUD after each step.
 */
using UnityEngine;
using Xunit;

public class WeaponTests {
	[Fact]
	public void A_punch_pushes_and_hurts_the_body_behind_the_part_touched_once_an_interval () {
		Game.Level(1);
		CubeaRaptor raptor = Game.Get<CubeaRaptor>("Raptor");
		// A touch before any click does nothing; only a swung fist hurts.
		Game.Touch("Fist", "ClosedMouthHead");
		Assert.Equal(200, raptor.health);
		Game.Click();
		Assert.Contains("sound: punch swoosh", Game.Heard());
		Game.Touch("Fist", "ClosedMouthHead");
		Assert.InRange(raptor.health, 171, 190);
		Assert.True(raptor.rigidbody.velocity.z > 1);
		Assert.True(GameObject.Find("PunchSound(Clone)"));
		Assert.InRange(Game.BloodTrails, 1, 7);
		// A second touch right after, on the body instead of the head, must do no more damage.
		int health = raptor.health;
		Game.Touch("Fist", "Raptor");
		Assert.Equal(health, raptor.health);
	}
	
	[Theory]
	[InlineData(1)]
	[InlineData(-1)]
	public void The_wheel_says_Decoder_Ring_with_only_the_fist_and_once_the_gun_is_held_switches_either_way (float turn) {
		Game.Level(1);
		Game.Wheel(turn);
		Assert.Equal("Decoder Ring", Game.Status);
		Game.Touch("Player", "GunPickup");
		Game.Wheel(turn);
		Assert.Equal("Revolver", Game.Status);
		Game.Wait(1);
		Assert.False(Game.Get<Renderer>("Fist").enabled);
		Assert.True(((Revolver)Player.player.revolver).weaponReady);
		Assert.True(Player.player.hud.ammoText.enabled);
		Assert.Equal(0, Player.player.switchingWeapons);
		Game.Wheel(-turn);
		Assert.Equal("Fist", Game.Status);
		Game.Wait(1);
		Assert.True(Game.Get<Renderer>("UpperArm").enabled);
		Assert.True(((Fist)Player.player.fist).weaponReady);
		Assert.False(Player.player.hud.ammoText.enabled);
		Assert.Equal(0, Player.player.switchingWeapons);
	}
	
	[Fact]
	public void A_shot_spends_a_round_and_sends_what_it_hits_20_damage_and_a_push_along_the_muzzle () {
		Game.Level(1);
		Revolver revolver = Game.DrawRevolver();
		Game.Go("Raptor", 12);
		Game.Click();
		// One shot from a full six leaves 5 chambered; the HUD shows the chambered rounds, a bar,
		// then the 24 spare rounds.
		Assert.Equal(5, revolver.chambered);
		Assert.Equal("5|24", Player.player.hud.ammoText.text);
		CubeaRaptor raptor = Game.Get<CubeaRaptor>("Raptor");
		Assert.Equal(180, raptor.health);
		Assert.True(Vector3.Angle(raptor.rigidbody.velocity, revolver.shootFrom.forward) < 1);
	}
	
	[Fact]
	public void Reload_pools_the_chamber_with_the_spares_and_is_skipped_when_full_or_without_spares () {
		Game.Level(1);
		Revolver revolver = Game.DrawRevolver();
		// With a full chamber, Reload does nothing.
		Input.PressButton("Reload");
		Game.Frame();
		Assert.False(revolver.reloading);
		revolver.chambered = 2;
		Input.PressButton("Reload");
		Game.Wait(1);
		// 2 chambered plus 4 taken from the 24 spares makes 6, leaving 20.
		Assert.Equal(6, revolver.chambered);
		Assert.Equal(20, revolver.ammo);
		revolver.chambered = 0;
		Game.Heard();
		// Firing with 0 chambered starts a reload, with the gun pickup sound, which takes 6 more:
		// 20 spares become 14.
		Game.Click();
		Assert.Contains("sound: gun pickup", Game.Heard());
		Assert.True(revolver.reloading);
		Game.Wait(1);
		Assert.Equal(6, revolver.chambered);
		Assert.Equal(14, revolver.ammo);
		// Without spares, Reload does nothing even with 3 rounds missing.
		revolver.chambered = 3;
		revolver.ammo = 0;
		Input.PressButton("Reload");
		Game.Frame();
		Assert.False(revolver.reloading);
	}
}
