using UnityEngine;

/// <summary>
/// Shows either the title group or the credits group; a group's children are its visible bits, and a
/// hidden bit's collider is off so that its button can't be clicked.
/// </summary>
public class Menu : MonoBehaviour {
	public Transform title;
	public Transform credits;
	
	void Start () {
		this.ShowTitle();
	}
	
	public void ShowTitle(){
		this.Show(this.title, true);
		this.Show(this.credits, false);
	}
	
	public void ShowCredits(){
		this.Show(this.title, false);
		this.Show(this.credits, true);
	}
	
	void Show(Transform group, bool visible){
		foreach(Transform bit in group){
			bit.renderer.enabled = visible;
			bit.collider.enabled = visible;
		}
	}
}
