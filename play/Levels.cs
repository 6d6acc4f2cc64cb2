/*
 * Builds the objects of the game's two levels in code and hands each builder to the engine by
 * level index. Each builder creates objects with Make or Solid, attaches components and fills
 * their fields. Objects used only as originals for later cloning are turned into prefabs with
 * Engine.Prefab once their whole tree exists, since that call takes the tree out of the running
 * scene.
 */
using UnityEngine;

/// <summary>
/// Does the engine's part of loading the game's two scenes: builds their objects with the values that
/// the scenes' inspectors would hold. Sounds and clips are blank placeholders with names; art is none.
/// </summary>
public static class Levels {
	/// <summary>
	/// Register must run before Engine.Load, because Load looks up the builder in Engine.levels by
	/// index. Program.Main then calls Load(0), which runs BuildMenu.
	/// </summary>
	public static void Register () {
		Engine.levels[0] = Levels.BuildMenu;
		Engine.levels[1] = Levels.BuildLevel;
	}
	
	static void BuildMenu () {
		Levels.Make("Main Camera", null, 0, 1, -10).AddComponent<Camera>();
		Menu menu = Levels.Make("Menu", null, 0, 0, 0).AddComponent<Menu>();
		// Menu.Show turns off the renderer and collider of every child of title and credits. So
		// each child here is made with Solid, which adds both.
		menu.title = Levels.Make("Title", menu.transform, 0, 0, 0).transform;
		menu.credits = Levels.Make("Credits", menu.transform, 0, 0, 0).transform;
		Levels.Solid("PlayButton", menu.title, 0, 1, 0).AddComponent<MenuButton>().playButton = true;
		Levels.Solid("CreditsButton", menu.title, 0, -1, 0).AddComponent<MenuButton>().showCredits = true;
		Levels.Solid("CreditsText", menu.credits, 0, 1, 0);
		Levels.Solid("BackButton", menu.credits, 0, -1, 0).AddComponent<MenuButton>();
	}
	
	static void BuildLevel () {
		// The ground's top is at y = 0.
		GameObject terrain = Levels.Solid("Terrain", null, 40, -0.5f, 40);
		terrain.layer = 11;
		terrain.transform.localScale = new Vector3(200, 1, 200);
		GameObject clod = Levels.Make("DirtClod", null, 0, 0, 0);
		DirtClodFromBullet dirt = clod.AddComponent<DirtClodFromBullet>();
		dirt.dirtBits = Levels.Make("DirtBits", clod.transform, 0, 0, 0).transform;
		// The four bits are made under DirtBits before the Prefab call, so they leave the scene
		// with the clod and come along when it is cloned.
		for(int i = 0; i<4; i++){
			Levels.Make("DirtBit", dirt.dirtBits, 0, 0, 0).AddComponent<Rigidbody>();
		}
		dirt.forceGiveOrTake = new Vector3(100, 50, 100);
		dirt.upwardForce = 250;
		terrain.AddComponent<DamageableTerrain>().dirtClodPrefab = Engine.Prefab(clod.transform);
		
		// With a height scale of 2, a centre at y = 1 puts the player's feet on the ground's top
		// at y = 0.
		GameObject body = Levels.Solid("Player", null, 0, 1, 0);
		body.layer = 8;
		body.transform.localScale = new Vector3(1, 2, 1);
		body.AddComponent<Rigidbody>();
		body.AddComponent<CharacterMotor>();
		body.AddComponent<AudioSource>();
		Player player = body.AddComponent<Player>();
		player.armorSound = new AudioClip("armour pickup");
		player.ouchSoundList.Add(new AudioClip("ouch"));
		player.jumpSoundList.Add(new AudioClip("jump"));
		player.gunPickupNoise = new AudioClip("gun pickup");
		player.bloodParent = Levels.Make("Blood", null, 0, 0, 0).transform;
		// Blood is on layer 9, which the revolver's shots pass through.
		GameObject trail = Levels.Solid("BloodTrail", null, 0, 0, 0);
		trail.layer = 9;
		trail.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		trail.AddComponent<Rigidbody>();
		BloodTrail bloodTrail = trail.AddComponent<BloodTrail>();
		GameObject drop = Levels.Solid("BloodDrop", null, 0, 0, 0);
		drop.layer = 9;
		drop.transform.localScale = trail.transform.localScale;
		drop.AddComponent<Rigidbody>();
		// The drop is made a prefab before the trail. The trail's bloodPrefab points outside the
		// trail's own tree, so Instantiate leaves that field pointing at the same drop original in
		// every clone.
		bloodTrail.bloodPrefab = Engine.Prefab(drop.transform);
		player.bloodTrailPrefab = Engine.Prefab(trail.transform);
		
		GameObject eye = Levels.Make("Main Camera", body.transform, 0, 0.6f, 0);
		eye.AddComponent<Camera>();
		Animation fall = eye.AddComponent<Animation>();
		fall.clip = Levels.Clip(fall, "DeathFall", 1, null);
		
		GameObject hand = Levels.Solid("Fist", eye.transform, 0.4f, -0.3f, 0.6f);
		GameObject forearm = Levels.Solid("Forearm", hand.transform, 0, 0, -0.3f);
		Levels.Solid("UpperArm", forearm.transform, 0, 0, -0.3f);
		Animation punch = hand.AddComponent<Animation>();
		hand.AddComponent<AudioSource>().clip = new AudioClip("punch swoosh");
		Fist fist = hand.AddComponent<Fist>();
		// Punch has no end event, so the clip just stops at 0.3 s. The two fist clips below send
		// their function in the step that reaches 0.3 s.
		punch.clip = Levels.Clip(punch, "Punch", 0.3f, null);
		fist.putAwayAnimation = Levels.Clip(punch, "PutAwayFist", 0.3f, "FistHasBeenPutAway");
		fist.pullOutAnimation = Levels.Clip(punch, "PullOutFist", 0.3f, "WeaponIsEquipped");
		fist.hitSFXspawnPoint = Levels.Make("HitEffects", hand.transform, 0, 0, 0.2f).transform;
		GameObject smack = Levels.Make("PunchSound", null, 0, 0, 0);
		smack.AddComponent<AudioSource>().clip = new AudioClip("punch hit");
		fist.contactAudioPrefabList.Add(Engine.Prefab(smack.transform));
		// The fist uses the same blood-trail original as the player, not a copy.
		fist.bloodTrailPrefab = player.bloodTrailPrefab;
		
		GameObject gun = Levels.Make("Revolver", eye.transform, 0.3f, -0.2f, 0.5f);
		Animation gunAnimation = gun.AddComponent<Animation>();
		gun.AddComponent<AudioSource>().clip = new AudioClip("revolver drawn");
		Revolver revolver = gun.AddComponent<Revolver>();
		revolver.pullOutGunAnimationClip = Levels.Clip(gunAnimation, "PullOutGun", 0.4f, "GunPulledOut");
		revolver.putAwayGunAnimationClip = Levels.Clip(gunAnimation, "PutAwayGun", 0.4f, "GunPutAway");
		revolver.recoilClip = Levels.Clip(gunAnimation, "Recoil", 0.3f, null);
		revolver.gunShotAudioList.Add(new AudioClip("gun shot"));
		revolver.gunCockAudio = new AudioClip("gun cock");
		revolver.shootFrom = Levels.Make("Muzzle", gun.transform, 0, 0, 0.3f).transform;
		// GetChild(0) of the forearm is UpperArm. This puts the camera, the whole arm and the gun
		// on the player's layer 8 along with the body.
		foreach(Transform part in new Transform[] { eye.transform, hand.transform, forearm.transform, forearm.transform.GetChild(0), gun.transform }){
			part.gameObject.layer = 8;
		}
		player.weaponList.Add(fist);
		player.fist = fist;
		player.revolver = revolver;
		
		GameObject screen = Levels.Make("HUD", null, 0, 0, 0);
		HUD hud = screen.AddComponent<HUD>();
		hud.armorText = Levels.Text("ArmorText", screen.transform);
		hud.healthText = Levels.Text("HealthText", screen.transform);
		hud.livesText = Levels.Text("LivesText", screen.transform);
		hud.statusText = Levels.Text("StatusText", screen.transform);
		hud.ammoText = Levels.Text("AmmoText", screen.transform);
		// Program.Show prints only enabled texts, so ammo stays off screen until some script
		// enables it.
		hud.ammoText.enabled = false;
		hud.armorTexture = Levels.Make("ArmorTexture", screen.transform, 0, 0, 0).AddComponent<GUITexture>();
		hud.turingPortrait = Levels.Make("TuringPortrait", screen.transform, 0, 0, 0).AddComponent<GUITexture>();
		hud.livesDisplayInterval = 2;
		// Program.Show skips texts that carry BackGroundText, so this black copy of the status
		// line is never printed.
		GUIText shadow = Levels.Text("StatusShadow", hud.statusText.transform);
		shadow.color = new Color(0, 0, 0, 1);
		shadow.gameObject.AddComponent<BackGroundText>();
		// The fader gets a Renderer because Program.Show reads fader.renderer to report the screen
		// tint.
		Levels.Make("ScreenFader", null, 0, 0, 0).AddComponent<Renderer>().gameObject.AddComponent<ScreenFader>();
		Levels.Make("TheGame", null, 0, 0, 0).AddComponent<TheGame>();
		
		// The raptor faces the player from 30 units; there is no gravity, so its lunge stays level.
		GameObject beast = Levels.Solid("Raptor", null, 0, 1, 30);
		beast.transform.localScale = new Vector3(2, 2, 3);
		// Both the raptor and the player are at y = 1, so LookAt from (0, 1, 30) turns the raptor
		// straight along −z with no tilt.
		beast.transform.LookAt(body.transform.position);
		Rigidbody beastBody = beast.AddComponent<Rigidbody>();
		beastBody.mass = 50;
		// Engine.Frame scales velocity by max(0, 1 − drag × step). At 0.02 s frames and a drag of
		// 2, the raptor keeps 0.96 of its speed each frame.
		beastBody.drag = 2;
		beast.AddComponent<AudioSource>();
		CubeaRaptor raptor = beast.AddComponent<CubeaRaptor>();
		raptor.walkForce = 20000;
		raptor.attackJumpForceYComponent = 0;
		raptor.openMouth = Levels.Pose("OpenMouth", beast.transform);
		raptor.closedMouth = Levels.Pose("ClosedMouth", beast.transform);
		raptor.hurtPose = Levels.Pose("HurtPose", beast.transform);
		raptor.hurtPose2 = Levels.Pose("HurtPose2", beast.transform);
		raptor.hurtSoundList.Add(new AudioClip("raptor hurt"));
		raptor.attackSoundList.Add(new AudioClip("raptor attack"));
		GameObject corpse = Levels.Solid("Ragdoll", null, 0, 0, 0);
		corpse.transform.localScale = beast.transform.localScale;
		corpse.AddComponent<AudioSource>();
		corpse.AddComponent<BloodyCorpse>();
		// The ragdoll body, head and tail each get their own Rigidbody with drag 2. The corpse's
		// tree becomes a prefab only after all three exist.
		foreach(GameObject part in new GameObject[] { corpse, Levels.Solid("RagdollHead", corpse.transform, 0, 0.5f, 1.5f), Levels.Solid("RagdollTail", corpse.transform, 0, 0, -2) }){
			part.AddComponent<Rigidbody>().drag = 2;
		}
		raptor.ragdoll = Engine.Prefab(corpse.transform);
		beast.AddComponent<EnemyVision>();
		GameObject mouth = Levels.Make("HurtZone", beast.transform, 0, 0, 2);
		// The trigger has no renderer. It sits 2 units ahead along the raptor's local z.
		mouth.AddComponent<Collider>().isTrigger = true;
		mouth.AddComponent<HurtZone>().hurtAmount = 10;
		
		Levels.Trigger("ArmorPickup", -5, 10).AddComponent<Pickup>();
		Levels.Spotlight("ArmorSpotlight", -5, 10);
		BulletsPickup bullets = Levels.Trigger("BulletsPickup", 5, 10).AddComponent<BulletsPickup>();
		bullets.bullets = 12;
		bullets.spotlight = Levels.Spotlight("BulletsSpotlight", 5, 10);
		Levels.Trigger("GunPickup", 0, 5).AddComponent<GunPickup>().spotlight = Levels.Spotlight("GunSpotlight", 0, 5);
		Levels.Trigger("LevelEnd", 0, 80).AddComponent<LevelEnd>();
	}
	
	/// <summary>
	/// Position is local to the parent; a null parent leaves the object at the root, so the
	/// position is its place in the world.
	/// </summary>
	static GameObject Make (string name, Transform parent, float x, float y, float z) {
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}
	
	/// <summary>
	/// An object that is seen and collides.
	/// </summary>
	static GameObject Solid (string name, Transform parent, float x, float y, float z) {
		GameObject made = Levels.Make(name, parent, x, y, z);
		made.AddComponent<Renderer>();
		made.AddComponent<Collider>();
		return made;
	}
	
	/// <summary>
	/// Pickups float at y = 3 with a trigger collider and no renderer. Engine.Touch therefore sends
	/// them OnTriggerEnter instead of OnCollisionEnter.
	/// </summary>
	static GameObject Trigger (string name, float x, float z) {
		GameObject made = Levels.Make(name, null, x, 3, z);
		made.AddComponent<Collider>().isTrigger = true;
		return made;
	}
	
	/// <summary>
	/// A spotlight sits at y = 6 over the trigger with the same x and z.
	/// </summary>
	static SpotlightScript Spotlight (string name, float x, float z) {
		GameObject made = Levels.Make(name, null, x, 6, z);
		made.AddComponent<Light>().intensity = 2;
		return made.AddComponent<SpotlightScript>();
	}
	
	static GUIText Text (string name, Transform parent) {
		return Levels.Make(name, parent, 0, 0, 0).AddComponent<GUIText>();
	}
	
	/// <summary>
	/// One of the raptor's pose groups: a head and a jaw.
	/// </summary>
	static Transform Pose (string name, Transform raptor) {
		// Each pose group gets its own head and jaw, named after the group, such as OpenMouthHead,
		// so the names in the raptor's tree stay distinct.
		Transform group = Levels.Make(name, raptor, 0, 0, 0).transform;
		Levels.Solid(name + "Head", group, 0, 0.5f, 1.2f);
		Levels.Solid(name + "Jaw", group, 0, 0, 1.2f);
		return group;
	}
	
	/// <summary>
	/// The clip is stored in the Animation under its name so that Play(name) can find it, and it is
	/// returned for the caller's fields. An end event at time = length fires in the frame whose
	/// step carries the play time past length, just before Animation.Advance stops the clip. A null
	/// eventFunction adds no event.
	/// </summary>
	static AnimationClip Clip (Animation animation, string name, float length, string eventFunction) {
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		if(eventFunction != null){
			AnimationEvent atEnd = new AnimationEvent();
			atEnd.time = length;
			atEnd.functionName = eventFunction;
			clip.AddEvent(atEnd);
		}
		animation.AddClip(clip, name);
		return clip;
	}
}
