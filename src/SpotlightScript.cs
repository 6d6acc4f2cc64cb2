/*
 * Once FadeOut is called, dims the light linearly from its starting intensity to zero over
 * interval seconds, then destroys the object.
 */
using UnityEngine;

public class SpotlightScript : MonoBehaviour {
	public float interval = 2;
	public float delay;
	public float initialIntensity;
	public bool fadeOut;
	void Start () {
		this.delay = this.interval;
		this.initialIntensity = this.light.intensity;
	}
	
	void Update () {
		if(!this.fadeOut){
			return;
		}
		this.delay-=Time.deltaTime;
		// The factor falls from 1 to 0. With interval 2 and 0.5 left, the intensity is a quarter
		// of its initial value.
		this.light.intensity = Mathf.Lerp(0, this.initialIntensity, this.delay/this.interval);
		if(this.delay<=0){
			Destroy(this.gameObject);
			this.fadeOut = false;
		}
	}
	public void FadeOut(){
		this.fadeOut = true;
	}
}
