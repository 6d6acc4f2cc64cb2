/*
 * Drives the level 0 menu: Input.mouseOver puts a button under the mouse, Click presses it for one
 * frame, and the asserts check which buttons and texts are shown or clickable.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void Buttons_grow_under_the_mouse_switch_between_title_and_credits_and_Play_starts_the_level () {
		Game.Level(0);
		Transform credits = GameObject.Find("CreditsButton").transform;
		// Hovering must scale this by 1.33, and going back from the credits must restore it.
		float normal = credits.localScale.x;
		// Back is hidden on the title page, so clicking it there must change nothing.
		Input.mouseOver = GameObject.Find("BackButton");
		Game.Click();
		Assert.False(Game.Get<Renderer>("BackButton").enabled);
		Assert.False(Game.Get<Collider>("CreditsText").enabled);
		Input.mouseOver = credits.gameObject;
		Game.Frame();
		Assert.Equal(normal * 1.33f, credits.localScale.x, 4);
		Game.Click();
		Assert.True(Game.Get<Renderer>("CreditsText").enabled);
		Assert.False(Game.Get<Collider>("PlayButton").enabled);
		Input.mouseOver = GameObject.Find("BackButton");
		Game.Click();
		Assert.Equal(normal, credits.localScale.x, 4);
		Assert.True(Game.Get<Renderer>("PlayButton").enabled);
		Assert.False(Game.Get<Renderer>("BackButton").enabled);
		Input.mouseOver = GameObject.Find("PlayButton");
		Game.Click();
		Assert.True(Screen.lockCursor);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Player.player);
	}
}
