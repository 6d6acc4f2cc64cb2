/*
 * Drives three timed HUD elements from per-frame countdowns: an armor readout that holds and then
 * fades, a lives readout with portrait that hides when its timer runs out, and a status line that
 * fades in, holds, then fades out. PickUpArmor, NextLife and SetNewStatus each show their element
 * and reset its timers, and Update then runs the countdowns every frame. Health text is refreshed
 * every frame from the shared Player.player instance. Start must zero the alpha of clearWhite and
 * set halfWhite to half alpha before any fade uses them.
 */
using UnityEngine;

public class HUD : MonoBehaviour {
	public GUIText armorText;
	public GUITexture armorTexture;
	public float armorActiveDelay;
	public float armorActiveInterval = .5f;
	public float armorFadingDelay;
	public float armorFadingInterval = 1;
	public Color clearWhite = Color.white;
	public Color halfWhite = Color.white;
	
	public GUIText healthText;
	
	public GUIText livesText;
	public GUITexture turingPortrait;
	public float livesDisplayTime;
	public float livesDisplayInterval;
	
	public float statusTextInterval = 3;
	public float statusTextFadeInterval = 1;
	public float statusFadeInInterval = .5f;
	public float statusTextDelay;
	public float statusTextFadeDelay;
	public float statusFadeInDelay;
	public GUIText statusText;
	
	public GUIText ammoText;
	void Start () {
		this.clearWhite.a = 0;
		this.halfWhite.a = .5f;
	}
	
	void Update () {
		
		this.armorActiveDelay-=Time.deltaTime;
		if(this.armorActiveDelay <=0){
			this.armorFadingDelay-=Time.deltaTime;
			if(this.armorFadingDelay>0){
				// The lerp factor runs from 1 down to 0 as armorFadingDelay drains. With
				// armorFadingInterval 1 and 0.25 left, the text sits a quarter of the way from
				// transparent to white.
				this.armorText.color = Color.Lerp(this.clearWhite, Color.white, this.armorFadingDelay/this.armorFadingInterval);
				this.armorTexture.color = Color.Lerp(this.clearWhite, this.halfWhite, this.armorFadingDelay/this.armorFadingInterval);
			}
			else{
				this.armorText.enabled = false;
				this.armorTexture.enabled = false;			
			}
		}
		
		
		this.healthText.text = Player.player.health + "";
		this.livesDisplayTime-=Time.deltaTime;
		if(this.livesDisplayTime<=0){
			this.livesText.enabled = false;
			this.turingPortrait.enabled = false;
		}
		
		
		// Status phases run in sequence. The text fades in while statusFadeInDelay is positive,
		// holds for statusTextDelay, then fades out over statusTextFadeDelay before being
		// disabled.
		this.statusFadeInDelay-=Time.deltaTime;
		if(this.statusFadeInDelay <=0){
			this.statusTextDelay-=Time.deltaTime;
	
			if(this.statusTextDelay<=0){
				this.statusTextFadeDelay-=Time.deltaTime;
				if(this.statusTextFadeDelay<=0){
					this.statusText.enabled = false;
				}
				else{
					this.statusText.color = Color.Lerp(this.clearWhite, Color.white, this.statusTextFadeDelay/this.statusTextFadeInterval);
				}
			}	
		}
		else{
			// The lerp goes from white toward clear as the factor rises, so the text brightens as
			// the delay drains. With interval 0.5 and 0.1 left, the factor is 0.2 and the text is
			// mostly white.
			this.statusText.color = Color.Lerp(Color.white, this.clearWhite, this.statusFadeInDelay/this.statusFadeInInterval);	
		}
		
	}
	
	public void PickUpArmor(int newArmor){
		this.armorTexture.enabled = true;
		this.armorTexture.color = this.halfWhite;
		this.armorText.enabled = true;
		this.armorText.color = Color.white;
		this.armorText.text = newArmor+"";
		this.armorActiveDelay = this.armorActiveInterval;
		this.armorFadingDelay = this.armorFadingInterval;
	}
	public void NextLife(){
		this.livesDisplayTime = this.livesDisplayInterval;
		this.livesText.enabled = true;
		this.livesText.text = Player.player.extraLives+"";
		this.turingPortrait.enabled = true;	
	}
	public void SetNewStatus(string status){
		this.statusText.enabled = true;
		this.statusText.text = status;
		this.statusText.color = this.clearWhite;
		this.statusFadeInDelay = this.statusFadeInInterval;
		this.statusTextFadeDelay = this.statusTextFadeInterval;
		this.statusTextDelay = this.statusTextInterval;
	}
}
