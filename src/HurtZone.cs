/*
 * Damages the player when something touches the trigger while the parent raptor is in its
 * attacking pose and its mouthDelay is positive, at most once per hurtInterval. The raptor is read
 * from the parent transform at Start, so the zone must sit under a CubeaRaptor.
 */
using UnityEngine;

public class HurtZone : MonoBehaviour {
	public int hurtGiveOrTake = 5;
	public float hurtInterval = .75f;
	public int hurtAmount;
	public float hurtDelay = 1;
	
	public Player player;
	public CubeaRaptor raptor;
	void Start () {
		this.player = Player.player;
		this.raptor = this.transform.parent.GetComponent(typeof(CubeaRaptor)) as CubeaRaptor;
	}

	void Update () {
		this.hurtDelay-=Time.deltaTime;
		}	
	
	void OnTriggerEnter(Collider other){ 
		if(this.hurtDelay>0 || this.raptor.mouthDelay<=0){
			return; 
		}
		if(this.raptor.pose != CubeaRaptor.Pose.attacking){
			return;
		}
		Debug.Log(other.name);
		// The int Random.Range excludes its upper bound, so with hurtAmount 10 and hurtGiveOrTake
		// 5 the damage falls in 5..14. Passing the raptor transform lets the player face it on
		// respawn.
		this.player.TakeDamage(this.hurtAmount + Random.Range(-this.hurtGiveOrTake, this.hurtGiveOrTake), this.raptor.transform);
		this.hurtDelay = this.hurtInterval;
		}
	
	/// <summary>
	/// Repeats the same checks, so a collider that stays inside is hit again each time the delay
	/// runs out.
	/// </summary>
	void OnTriggerStay(Collider other){ 
		if(this.hurtDelay>0 || this.raptor.mouthDelay<=0){
			return; 
		}
		if(this.raptor.pose != CubeaRaptor.Pose.attacking){
			return;
		}
		Debug.Log(other.name);
		this.player.TakeDamage(this.hurtAmount + Random.Range(-this.hurtGiveOrTake, this.hurtGiveOrTake), this.raptor.transform);
		this.hurtDelay = this.hurtInterval;
		}
}
