using UnityEngine;

public class LevelEnd : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Any collider entering the trigger counts as reaching the end.
	/// </summary>
	void OnTriggerEnter(){
		Player.player.hud.SetNewStatus("Well done!");
		Player.player.fader.PickupGoodie();
	}
}
