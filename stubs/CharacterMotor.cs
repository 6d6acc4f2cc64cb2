// Stand-in for the engine's standard character-controller script, which Player looks up. It moves
// nothing: the start places the player. While canControl is true, a Jump press sends OnJump to its object.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	public bool canControl = true;

	void Update () {
		if(this.canControl && Input.GetButtonDown("Jump")){
			this.SendMessage("OnJump", null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
