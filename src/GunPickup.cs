using UnityEngine;

public class GunPickup : MonoBehaviour {
  public bool done;
  public SpotlightScript spotlight;

  // Use this for initialization
  void Start () {
  }
  
  // Update is called once per frame
  void Update () {
  }
  
  /// <summary>
  /// Destroy only takes effect at the end of the frame, so the spotlight fade and the done flag
  /// after it still run.
  /// </summary>
  void OnTriggerEnter (Collider other)
  {  
    //prevent destroying multi-itude of these pickups, and give only to the player
    if (done || other.transform != Player.player.transform) { return; }
    
    //pickup for good, baby
    Player.player.PickedUpGun();
    Destroy(gameObject);
    
    //get rid of spotlight and self.
    spotlight.FadeOut();
    
    done = true;
  }
}
