/*
 * Flashes a full-screen renderer in a tint that fades to transparent: red for Hurt and white for
 * PickupGoodie, each over its own interval. While the player is dead, it holds a steady half-alpha
 * red and skips the countdown. A new call restarts the fade with its own color and replaces any
 * flash in progress.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour {
	public float hurtInterval = .25f;
	public float goodieInterval = .25f;
	public Color hurtColor = Color.red;
	public Color hurtClear = Color.red;
	public Color goodieColor = Color.white;
	public Color goodieClear = Color.white;
	public Color currentScreenColor = Color.clear;
	public Color currentScreenClear = Color.clear;
	public float colorDelay;
	public float activeColorTimeTotal;
	public Color halfRed = Color.red;
	

	public Player player;
	void Start () {
		this.hurtClear.a = this.goodieClear.a = 0;
		this.halfRed.a = .5f;
		this.player = FindObjectOfType(typeof(Player)) as Player;
		
	}
	
	void Update () {
	
		if(this.player.dead){
			renderer.material.color = this.halfRed;
			renderer.enabled = true;
			return;
		}
		
		this.colorDelay-=Time.deltaTime;
		if(this.colorDelay>0){
			// The factor colorDelay/activeColorTimeTotal falls from 1 to 0. With a 0.25 interval
			// and 0.1 left, the color is 40% of the way from clear to full.
			renderer.material.color = Color.Lerp(this.currentScreenClear, this.currentScreenColor, this.colorDelay/this.activeColorTimeTotal);
			renderer.enabled = true;
			
		}
		else{
			renderer.enabled = false;
		}
	}
	
	public void PickupGoodie(){
		this.currentScreenColor = this.goodieColor;
		this.currentScreenClear = this.goodieClear;
		this.activeColorTimeTotal = this.colorDelay = this.goodieInterval;
		}
	
	public void Hurt(){
		this.currentScreenColor = this.hurtColor;
		this.currentScreenClear = this.hurtClear;
		this.activeColorTimeTotal = this.colorDelay = this.hurtInterval;
		}
}
