using UnityEngine;

public class DirtClodFromBullet : MonoBehaviour {
  public Transform dirtBits;
  public Vector3 forceGiveOrTake;
  public float upwardForce;
  public float timeToLive = 20.0f;

  // Use this for initialization
  void Start () {
    // Forces are applied once in Start; the clod and its bits are destroyed after timeToLive.
    GameObject.Destroy(gameObject, timeToLive);
    
    //should have other settings, but this's pretty badass
    foreach (Transform bit in dirtBits)
    {
      // Each axis is random within ±forceGiveOrTake; upwardForce adds a bias on y only.
      bit.rigidbody.AddForce(new Vector3(Random.Range(-forceGiveOrTake.x, forceGiveOrTake.x),
                                          upwardForce + Random.Range(-forceGiveOrTake.y, forceGiveOrTake.y),
                                          Random.Range(-forceGiveOrTake.z, forceGiveOrTake.z)));
    }
  }
  
  // Update is called once per frame
  void Update () {    
  }
}
