/*
 * Plays level 1 against its raptor, placing the player with Game.Go at set distances and running
 * frames until the raptor's state shows: when it notices the player, its lunge and jaws, each
 * shot's damage and pose, its death into a ragdoll, and its bite through the HurtZone up to a
 * respawn or a final death.
 */
using UnityEngine;
using Xunit;

public class RaptorTests {
	[Fact]
	public void The_raptor_sees_the_player_ahead_walks_up_and_lunges_with_its_mouth_open () {
		Game.Level(1);
		CubeaRaptor raptor = Game.Get<CubeaRaptor>("Raptor");
		Game.Go("Raptor", 20);
		Game.Wait(0.5f);
		Assert.True(raptor.awareOfPlayer);
		Assert.True(raptor.transform.position.z < 29.9f);
		Game.Go("Raptor", 8);
		Game.Until(() => raptor.mouthDelay > 0);
		Assert.Contains("sound: raptor attack", Game.Heard());
		Assert.True(raptor.rigidbody.velocity.z < -5);
		Assert.True(Game.Get<Renderer>("OpenMouthJaw").enabled);
		Assert.False(Game.Get<Collider>("ClosedMouthJaw").enabled);
		Game.Wait(raptor.mouthInterval + 0.04f);
		Assert.True(Game.Get<Renderer>("ClosedMouthJaw").enabled);
		Assert.False(Game.Get<Renderer>("OpenMouthJaw").enabled);
	}
	
	[Fact]
	public void The_raptor_misses_the_player_out_of_sight_range_or_angle_hears_it_close_and_loses_interest_far_away () {
		Game.Level(1);
		CubeaRaptor raptor = Game.Get<CubeaRaptor>("Raptor");
		Game.Wait(0.5f);
		Assert.False(raptor.awareOfPlayer);
		// Coming from the level end side, the player 20 units away goes unnoticed, unlike in the
		// first case; only at 4 units does the raptor wake, and at 61 it forgets in one frame.
		Game.Go("LevelEnd", 0);
		Game.Go("Raptor", 20);
		Game.Wait(0.5f);
		Assert.False(raptor.awareOfPlayer);
		Game.Go("Raptor", 4);
		Game.Wait(1);
		Assert.True(raptor.awareOfPlayer);
		Assert.True(Vector3.Angle(raptor.transform.forward, Player.player.transform.position - raptor.transform.position) < 170);
		Game.Go("Raptor", 61);
		Game.Frame();
		Assert.False(raptor.awareOfPlayer);
	}
	
	[Fact]
	public void Each_hit_hurts_and_freezes_the_raptor_in_turns_of_pose_and_at_0_health_one_ragdoll_takes_its_place () {
		Game.Level(1);
		Game.DrawRevolver();
		CubeaRaptor raptor = Game.Get<CubeaRaptor>("Raptor");
		Game.Go("LevelEnd", 0);
		Game.Go("Raptor", 12);
		Vector3 facing = raptor.transform.forward;
		// Clears what was printed so far, so the sound checks below see only this shot.
		Game.Heard();
		Game.Click();
		// Each shot takes 20: 200 to 180, then 160.
		Assert.Equal(180, raptor.health);
		Assert.True(Game.Get<Renderer>("HurtPoseHead").enabled);
		Assert.Contains("sound: raptor hurt", Game.Heard());
		Assert.InRange(Game.BloodTrails, 1, 7);
		Assert.True(raptor.rigidbody.velocity.z < -4);
		Game.Wait(0.4f);
		Game.Click();
		Assert.Equal(160, raptor.health);
		Assert.True(Game.Get<Renderer>("HurtPose2Head").enabled);
		Assert.False(Game.Get<Renderer>("HurtPoseHead").enabled);
		Game.Wait(0.5f);
		// For 0.5 s after a hit the raptor keeps its facing to within 2 degrees; 0.3 s later it
		// has turned again.
		Assert.Equal(0, Vector3.Angle(facing, raptor.transform.forward), 2);
		Game.Wait(0.3f);
		Assert.True(Vector3.Angle(facing, raptor.transform.forward) > 1);
		raptor.health = 20;
		Game.Wait(0.4f);
		// Kept before the shot, because the shot destroys the raptor; the ragdoll and its first
		// child must start at this velocity.
		Rigidbody body = raptor.rigidbody;
		Game.Click();
		Assert.False(raptor);
		Rigidbody ragdoll = Game.Get<Rigidbody>("Ragdoll(Clone)");
		Assert.Equal(body.velocity.z, ragdoll.velocity.z, 3);
		Assert.Equal(body.velocity.z, ragdoll.transform.GetChild(0).rigidbody.velocity.z, 3);
		Assert.Contains("sound: raptor hurt (volume 0.33)", Game.Heard().Replace("taking damage", ""));
		Game.Wait(0.1f);
		Assert.Single(Engine.Components<BloodyCorpse>());
	}
	
	[Fact]
	public void The_bite_hurts_only_while_the_raptor_attacks_and_at_0_health_a_click_spends_a_life () {
		Game.Level(1);
		Player player = Player.player;
		CubeaRaptor raptor = Game.Get<CubeaRaptor>("Raptor");
		HurtZone mouth = Game.Get<HurtZone>("HurtZone");
		Game.Go("Raptor", 8);
		// At 1.1 s the raptor is close but not yet attacking, so the bite must do nothing.
		Game.Wait(1.1f);
		Game.Touch("HurtZone", "Player");
		Assert.Equal(100, player.health);
		// Once mouthDelay is positive, the bite takes 5 to 14 health and tints the screen fader
		// red (green 0).
		Game.Until(() => raptor.mouthDelay > 0);
		Game.Touch("Player", "HurtZone");
		Assert.InRange(player.health, 86, 95);
		Assert.Contains("sound: ouch", Game.Heard());
		Renderer screen = Game.Get<Renderer>("ScreenFader");
		Assert.True(screen.enabled);
		Assert.Equal(0, screen.material.color.g);
		int health = player.health;
		// A second touch right away does nothing while the HurtZone waits out its hurtDelay.
		Game.Touch("HurtZone", "Player");
		Assert.Equal(health, player.health);
		player.health = 1;
		// Waits for an attack with the zone's delay spent, so that a bite at 1 health kills.
		Game.Until(() => raptor.mouthDelay > 0 && mouth.hurtDelay <= 0);
		Game.Touch("HurtZone", "Player");
		Assert.True(player.dead);
		Assert.True(Camera.main.animation.isPlaying);
		Assert.False(player.motorControl.canControl);
		Assert.Equal(0.5f, screen.material.color.a, 3);
		Game.Click();
		Assert.True(player.dead);
		Game.Wait(0.8f);
		// Read before the respawn click: the player must land exactly respawnMoveBackAmount from
		// where it died, with 2 lives shown and facing the raptor on the level.
		Vector3 spot = player.transform.position + player.respawnMoveBackAmount;
		Game.Click();
		Assert.False(player.dead);
		Assert.Equal(100, player.health);
		Assert.Equal("2", Game.Get<GUIText>("LivesText").text);
		Assert.True(Game.Get<GUITexture>("TuringPortrait").enabled);
		Assert.Equal(0, (spot - player.transform.position).magnitude, 3);
		Vector3 toRaptor = raptor.transform.position - player.transform.position;
		toRaptor.y = 0;
		Assert.True(Vector3.Angle(player.transform.forward, toRaptor) < 1);
		player.TakeDamage(10);
		Assert.Equal(100, player.health);
		// With no lives left, a death followed by a click after 0.8 s leaves the player dead.
		player.extraLives = 0;
		Game.Wait(1.1f);
		player.TakeDamage(100);
		Game.Wait(0.8f);
		Game.Click();
		Assert.True(player.dead);
		Assert.Equal(0, player.extraLives);
	}
}
