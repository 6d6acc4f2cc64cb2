using UnityEngine;

public class BulletsPickup : MonoBehaviour {
  public int bullets;
  public bool done;
  public SpotlightScript spotlight;

  // Use this for initialization
  void Start () {
  }
  
  // Update is called once per frame
  void Update () {
  }
  
  /// <summary>
  /// The done flag guards against repeat trigger entries before the Destroy takes effect.
  /// </summary>
  void OnTriggerEnter (Collider other)
  {
    //prevent destroying multi-itude of these pickups, and give only to the player
    if (done || other.transform != Player.player.transform) { return; }
  
    //give on a touch
    Player.player.revolver.ammo += bullets;
    Player.player.PickupGoodie("Bullets");
    
    done = true;

    //get rid of spotlight and self.
    spotlight.FadeOut();
    Destroy(gameObject);    
      
  }
}
