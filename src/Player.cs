/*
 * Holds the player's health, armor, lives and weapons, and publishes itself as the static
 * Player.player that other components read. Each frame it counts down invincibility and handles
 * the dead-and-respawn state; otherwise it forwards clicks and the weapon axis to the current
 * weapon. Weapon switching is a handshake: NextWeapon or PrevWeapon sends PutAwayWeapon to the
 * current weapon, that weapon calls WeaponDoneBeingPutAway so the new one is told PullOutWeapon,
 * and WeaponEquipped then clears switchingWeapons. Damage and pickups notify the ScreenFader and
 * HUD found at Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {
	/// <summary>
	/// Used as the layer mask when pickups raycast down to the ground.
	/// </summary>
	public static int terrainLayer = 2048;
	public static Player player;
	
	public int health = 100;
	public int armor;
	
	public float guiDisplayTimeLeft;
	public float guiDisplayTimeInterval =1;
	
	public AudioClip armorSound;
	
	public ScreenFader fader;
	public HUD hud;
	
	public bool dead;
	public float respawnDelay;
	public float respawnInterval = .75f;
	public CharacterMotor motorControl;
	public Vector3 cameraPos;
	public List<AudioClip> ouchSoundList = new List<AudioClip>();
	
	public int extraLives = 3;

	public float invincibilityTimeLeft;
	public float invincibilityInterval = 1;
	
	public List<AudioClip> jumpSoundList = new List<AudioClip>();
	
	
	public Vector3 respawnMoveBackAmount= new Vector3(-10,2,-10);
	
	
	public List<Weapon> weaponList = new List<Weapon>();
	public Weapon fist;
	public Weapon revolver;
	void Awake () {
		// The first Player to wake becomes the shared instance, and later ones leave it unchanged.
		// This runs in Awake so it is set before other components read Player.player in their
		// Start.
		if(!Player.player){
			Player.player = this;
		}
	}
	void Start () {
		this.fist.playerHas = true;
		this.fader = FindObjectOfType(typeof(ScreenFader)) as ScreenFader;
		this.hud = FindObjectOfType(typeof(HUD)) as HUD;
		this.motorControl = this.GetComponent(typeof(CharacterMotor)) as CharacterMotor;
		this.cameraPos = Camera.main.transform.localPosition;
	}
	
	public Transform bloodParent;
	void Update () {
		this.invincibilityTimeLeft-=Time.deltaTime;
	
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
		
	
		// While dead, weapon input is skipped. After respawnDelay, a click spends a life and
		// restores control and health; with no extra lives left, the player stays dead.
		if(this.dead){
			this.respawnDelay-=Time.deltaTime;
			if(this.respawnDelay>0){
				return;
			}
			
			// The player is moved by respawnMoveBackAmount and turned to face the last damager at
			// its own height. This relies on damager having been set by the two-argument
			// TakeDamage.
			if(Input.GetMouseButtonDown(0) && this.extraLives>0){
				this.extraLives--;
				Camera.main.animation.Stop();
				Camera.main.transform.localPosition = this.cameraPos;
				this.motorControl.canControl = true;
				this.transform.position +=this.respawnMoveBackAmount;
				Vector3 lookTarget = this.damager.position;
				lookTarget.y = this.transform.position.y;
				this.transform.LookAt(lookTarget);
				this.invincibilityTimeLeft = this.invincibilityInterval;
				this.hud.NextLife();
				this.dead = false;
				this.health = 100;
			}
			
			return;
		}
		
		if(Input.GetMouseButtonDown(0)){
			Screen.lockCursor = true;
			// SendMessage reaches any PrimaryFire method on the weapon's GameObject. currentWeapon
			// must stay a valid index into weaponList.
			this.weaponList[this.currentWeapon].SendMessage("PrimaryFire");
		}

		float nextWeaponAxis = Input.GetAxis("Next Weapon");
		if(nextWeaponAxis>0){
			NextWeapon();
		}
		if(nextWeaponAxis <0){
			PrevWeapon();
		}
	}
	
	public int currentWeapon;
	public int switchingWeapons;
	public void NextWeapon(){
		if(this.switchingWeapons >0){
			return;
		}
		bool noSwitch = true;
		// The loop starts at 1, so index 0 is skipped and switching is refused unless some later
		// weapon is held.
		for(int i = 1; i<this.weaponList.Count;i++){
			if(this.weaponList[i].playerHas){
				noSwitch = false;
			}
		}
		
		if(noSwitch == true){
			this.hud.SetNewStatus("Decoder Ring");
			return;
		}
		
		
		// Set to 1 so further NextWeapon calls return early until WeaponEquipped resets it to 0.
		this.switchingWeapons = 1;
		this.weaponList[this.currentWeapon].SendMessage("PutAwayWeapon");
		
		this.currentWeapon++;
		// Wraps forward: with 2 weapons and index 1, the increment gives 2 and % 2 gives 0.
		this.currentWeapon %= this.weaponList.Count;
		this.hud.SetNewStatus(this.weaponList[this.currentWeapon].name);
	}
	public void PrevWeapon(){
		if(this.switchingWeapons < 0){
			return;
		}
		
		bool noSwitch = true;
		for(int i = 1; i<this.weaponList.Count;i++){
			if(this.weaponList[i].playerHas){
				noSwitch = false;
			}
		}
		
		if(noSwitch == true){
			this.hud.SetNewStatus("Decoder Ring");
			return;
		}
		
		this.switchingWeapons = -1;
		this.weaponList[this.currentWeapon].SendMessage("PutAwayWeapon");
		
		this.currentWeapon--;
		// Wraps backward from index 0 to the last weapon.
		if(this.currentWeapon<0){
			this.currentWeapon= this.weaponList.Count-1;
		}
		this.hud.SetNewStatus(this.weaponList[this.currentWeapon].name);
	}
	
	
	public void PickupArmor(int amount){
		this.armor+=amount;
		this.guiDisplayTimeLeft = this.guiDisplayTimeInterval;
		this.audio.PlayOneShot(this.armorSound);
		this.fader.PickupGoodie();
		this.hud.PickUpArmor(this.armor);
	}
	
	public void PickupGoodie(string goodie){
		this.audio.PlayOneShot(this.armorSound);
		this.fader.PickupGoodie();
		this.hud.SetNewStatus(goodie);
	}
	
	public Transform damager;
	public void TakeDamage(int amount, Transform damageDealer){
		this.damager = damageDealer;
		TakeDamage(amount);
	}
	/// <summary>
	/// Invincibility, granted on respawn, blocks all damage. While already dead, health still
	/// drops, but the sound, the flash and the death handling do not repeat.
	/// </summary>
	public void TakeDamage(int amount){
		if(this.invincibilityTimeLeft>0){
			return;
		}
		this.health-=amount;
		
		if(!this.dead){
			// The int Random.Range excludes its upper bound, so every index is valid, but the list
			// must not be empty.
			int soundIndex = Random.Range(0, this.ouchSoundList.Count);
			this.audio.PlayOneShot(this.ouchSoundList[soundIndex]);
			this.fader.Hurt();
			if(health <=0){
				this.dead = true;
				Camera.main.animation.Play();
				this.motorControl.canControl = false;
				this.respawnDelay = this.respawnInterval;
			}
		}
		
	}
	
	
	public void OnJump(){
		Debug.Log(" Jumping ");
		int soundIndex = Random.Range(0, this.jumpSoundList.Count);
		this.audio.PlayOneShot(this.jumpSoundList[soundIndex]);	
	}
	
	public AudioClip gunPickupNoise;
	public void PickedUpGun(){
		this.revolver.playerHas = true;
		this.audio.PlayOneShot(this.gunPickupNoise, 1);
		this.hud.SetNewStatus("Picked up revolver");
		// The revolver is appended, so it takes the last index in the switching order.
		this.weaponList.Add(this.revolver);
	}
	
	public void WeaponDoneBeingPutAway(){
		Debug.Log("Telling " +this.weaponList[this.currentWeapon].name + " to equip.");
		this.weaponList[this.currentWeapon].SendMessage("PullOutWeapon");
	}
	
	public void WeaponEquipped(){
		this.switchingWeapons = 0;
	}
	
	public Transform bloodTrailPrefab;
}
