using UnityEngine;

public class Pickup : MonoBehaviour {
	
	public Player player;
	public bool pickedUp;
	void Start () {
		this.player = Player.player;
		RaycastHit hit;
		// Casts from 10 units above, only against the terrain mask, and snaps the pickup
		// heightFromGround above the hit. If nothing is hit, the pickup stays where it was placed.
		if(Physics.Raycast(this.transform.position+Vector3.up*10, Vector3.down, out hit, 100, Player.terrainLayer)){
			this.transform.position = hit.point + Vector3.up*this.heightFromGround;
		}
	}

	void Update () {
	
	}
	
	public float heightFromGround = 1;
	void OnTriggerEnter(Collider other){
		// Only the player picks it up. Guards against a second trigger in the same frame, because
		// Destroy only takes effect at the end of the frame.
		if(this.pickedUp || other.transform != this.player.transform){
			return;
		}
		this.player.PickupArmor(1);
		Destroy(this.gameObject);
		this.pickedUp = true;
	}
}
