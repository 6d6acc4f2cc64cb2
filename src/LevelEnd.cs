using UnityEngine;

public class LevelEnd : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Only the player entering the trigger counts as reaching the end.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.transform != Player.player.transform){
			return;
		}
		Player.player.hud.SetNewStatus("Well done!");
		Player.player.fader.PickupGoodie();
	}
}
