/*
 * Enlarges a menu button by a third while the mouse is over it. A click either loads scene 1 with
 * the cursor locked, shows credits, or returns to the title through the Menu found at Start.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {
	public bool playButton;
	public bool showCredits;
	public Vector3 normalScale;
	public Vector3 largeScale;
	
	public bool large;
	
	public Menu menu;
	
	void Start () {
		this.normalScale = this.transform.localScale;
		// Both scales are captured once at Start, and Update writes one of them every frame, so
		// any scale change made elsewhere is overwritten.
		this.largeScale = this.normalScale*1.33f;
		this.menu = FindObjectOfType(typeof(Menu)) as Menu;
	}
	
	void Update () {
		if(this.large){
			this.transform.localScale = this.largeScale;
		}
		else{
			this.transform.localScale = this.normalScale;
		}
	}
	
	void OnMouseEnter(){
		this.large = true;
	}
	
	void OnMouseExit(){
		this.large = false;
	}
	
	void OnMouseDown(){
		if(this.playButton){
			Screen.lockCursor = true;
			Application.LoadLevel(1);
		}
		else if(this.showCredits){
			this.menu.ShowCredits();
		}
		else{
			this.menu.ShowTitle();
		}
	}
}
