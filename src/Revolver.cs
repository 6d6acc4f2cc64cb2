/*
 * Implements the revolver as a Weapon driven by messages from Player and by animation events.
 * Firing uses one chambered round, plays recoil and a random shot sound, and raycasts from
 * shootFrom. Any hit sends TakeDamage with a DamageInfo up the hit object's hierarchy. Reloading
 * reuses the put-away and pull-out animations: GunPutAway sees the reloading flag and pulls the
 * gun out again, then GunPulledOut calls Reloaded to refill the cylinder. Outside a reload, the
 * same callbacks report to Player to finish a weapon switch. Update keeps the HUD ammo text as
 * chambered|reserve.
 */
using UnityEngine;
using System.Collections.Generic;

public class Revolver : Weapon {
	
	/// <summary>
	/// This mask is inverted at the raycast, so every layer except the ones it names can be hit.
	/// </summary>
	public const int ignoreLayers = 768;
	
	public AnimationClip pullOutGunAnimationClip;
	public AnimationClip putAwayGunAnimationClip;
	public AnimationClip recoilClip;

	public List<AudioClip> gunShotAudioList = new List<AudioClip>();
	public AudioClip gunCockAudio;
	
	public bool weaponReady; //This will be set to true by animation event at the end of pulling out the gun
	
	public Transform bloodTrailPrefab;
	public Transform bloodParent;
	public int bloodTrailsToSpawn = 4;
	public int bloodTrailsGiveOrTake = 3;
	public float maxBloodTrailDeviationAngle = 15;
	public float bloodTrailVelocity = 5;
	public float bloodTrailVelocityGiveOrTake = 2.5f;
	public float bloodUpComponent = 5;
	public float bloodUpComponentGiveOrTake = 1.5f;
	public float shootbackForce = 5;
	
	public Transform shootFrom;
	
	public int chambered =6;
	public int maxChambered = 6;
	
	public bool reloading;
	void Start () {
		this.bloodParent = Player.player.bloodParent;
		this.player = FindObjectOfType(typeof(Player)) as Player;
		this.hud = FindObjectOfType(typeof(HUD)) as HUD;
	}
	
	Player player;
	HUD hud;
	void Update () {
		this.hud.ammoText.text  = this.chambered + "|" + this.ammo;
	
		if(Input.GetButtonDown("Reload")){ 
			Reload();
		}
	}
	
	public void Reload(){
		// Nothing happens when the cylinder is full or no reserve ammo is left.
		if(this.chambered == this.maxChambered || ammo <=0){ 
			return; 
		}
		this.weaponReady = false;
		this.reloading = true;
		this.animation.Play(this.putAwayGunAnimationClip.name);
	}
	
	/// <summary>
	/// Example: with 2 chambered and 10 in reserve, ammo becomes 12, chambered becomes min(6,12)=6
	/// and the reserve drops to 6. With only 3 rounds in total, chambered is 3 and the reserve is
	/// 0.
	/// </summary>
	public void Reloaded(){
		this.weaponReady = true;
		this.ammo += this.chambered;
		this.chambered = Mathf.Min(this.maxChambered, this.ammo);
		this.ammo-= this.chambered;
		this.reloading=false;
	}
	
	public void PrimaryFire () {
		// Any playing animation, recoil included, blocks firing, so the fire rate is bounded by
		// the length of recoilClip.
		if(this.animation.isPlaying || !this.weaponReady){ 
			return;
		}
		Debug.Log("Firing gun");
		// An empty cylinder plays the player's gunPickupNoise and starts a reload instead of
		// firing.
		if(this.chambered<=0){
			this.audio.PlayOneShot(this.player.gunPickupNoise);
			Reload();
			return;
		}
		this.chambered--;
		this.animation.Play(this.recoilClip.name);
		int soundIndex = Random.Range(0, this.gunShotAudioList.Count);
		this.audio.PlayOneShot(this.gunShotAudioList[soundIndex], 1);
		RaycastHit hit;
		if(Physics.Raycast(this.shootFrom.position, this.shootFrom.forward, out hit, 1000, ~ignoreLayers)){
			Debug.Log(hit.collider.name);
			
			DamageInfo damageInfo = new DamageInfo();
			damageInfo.damageAmount = 20;
			damageInfo.bloodTrailsRequested = 3;
			damageInfo.hitLocation = hit.point;
			damageInfo.hitNormal = hit.normal;
			damageInfo.pushBackForceExerted = this.shootFrom.forward*this.shootbackForce;
			// DontRequireReceiver lets shots hit scenery with no TakeDamage handler without
			// raising an error.
			hit.collider.gameObject.SendMessageUpwards("TakeDamage", damageInfo, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void PutAwayWeapon(){
		this.animation.Play(this.putAwayGunAnimationClip.name);
		this.hud.ammoText.enabled = false;
	}
	
	public void PullOutWeapon(){
		Debug.Log("Pulling out rev.");
		this.animation.Play(this.pullOutGunAnimationClip.name);
		this.audio.Play();
		this.hud.ammoText.enabled = true;
		this.hud.ammoText.text  = this.chambered + "|" + this.ammo;
	}
	
	/// <summary>
	/// Both end-of-animation callbacks branch on reloading, so a reload never enters the Player
	/// switch handshake.
	/// </summary>
	public void GunPulledOut(){
		this.weaponReady = true;
		if(this.reloading){
			Reloaded();
		}
		else{
			Player.player.WeaponEquipped();
		}
		
	}
	
	public void GunPutAway(){
		if(this.reloading){
			this.animation.Play(this.pullOutGunAnimationClip.name);
			this.audio.PlayOneShot(this.gunCockAudio);
		}
		else{
			Player.player.WeaponDoneBeingPutAway();
			this.weaponReady = false;
		}
	}
	
	void SpawnBlood(Vector3 worldPoint, Vector3 reflectionNormal){
		// The int Random.Range upper bound is exclusive, hence the +1: with 4 and 3 this gives
		// 1..7 trails.
		int amountToSpawn = this.bloodTrailsToSpawn + Random.Range(-this.bloodTrailsGiveOrTake, this.bloodTrailsGiveOrTake+1);
		Vector3 backOnBlood = Vector3.Reflect(this.transform.forward, reflectionNormal);
		for(int i = 0; i<amountToSpawn;i++){
			Transform trail = Instantiate(this.bloodTrailPrefab, worldPoint, Random.rotation) as Transform;
			float speed = this.bloodTrailVelocity+ Random.Range(-this.bloodTrailVelocityGiveOrTake, this.bloodTrailVelocityGiveOrTake);
			// A Slerp factor of 15/360 ≈ 0.04 moves the direction only slightly from the reflected
			// shot toward a random vector. Speed and an upward kick are then applied as an instant
			// velocity change.
			Vector3 velocity = Vector3.Slerp(backOnBlood, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)), this.maxBloodTrailDeviationAngle/360);
			velocity *= speed;
			velocity.y += (this.bloodUpComponent + Random.Range(-this.bloodUpComponentGiveOrTake, this.bloodUpComponentGiveOrTake));
			trail.rigidbody.AddForce(velocity, ForceMode.VelocityChange);
			trail.parent = this.bloodParent;
		}
	}

}
