/*
 * Base class for weapons. It stores whether the player holds the weapon and its reserve ammo, and
 * nests the DamageInfo that shots pass to TakeDamage receivers.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	public bool playerHas;

	public int ammo = 24;
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public class DamageInfo{
		public Vector3 hitLocation;
		public Vector3 hitNormal;
		public int damageAmount;
		public int bloodTrailsRequested;
		public Vector3 pushBackForceExerted;
	}
}
