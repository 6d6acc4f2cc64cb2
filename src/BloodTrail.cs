using UnityEngine;

public class BloodTrail : MonoBehaviour {
  public Transform bloodPrefab;

  //droplet spawn settings
  public float spawnInterval = 0.125f;
  public float spawnTimeGiveOrTake = 0.125f;
  public int maxStuffSpawned = 30;
  
  //private stuff
  public float nextSpawnTime;
  
  public float timeToLive = 20.0f;
  public float fadeOutTime = 2.0f;
  
  public Vector3 bigScale;
  public bool done;
  
  // Use this for initialization
  void Start () {
    nextSpawnTime = spawnInterval;    
    GameObject.Destroy(gameObject, timeToLive);
    bigScale = transform.localScale;
  }
  
  // Update is called once per frame
  void Update () {
    //stop everything when it's done
    if (done)
      return;
      
    //prep for destruction
    timeToLive -= Time.deltaTime;
    // Colliders switch off once less than fadeOutTime remains, e.g. 20 - 18.1 = 1.9 <= 2, and
    // after that Update returns early, so spawning stops too.
    if (timeToLive - fadeOutTime<= 0)
    {
    
      collider.enabled = false;
      foreach (Transform child in transform)
      {
        child.collider.enabled = false;
      }
      
      done = true;
    }
    
  
    //spawn droplets only so many, and not after the base has landed
    if (maxStuffSpawned<=0)
      return;
      
    //regular logic
    nextSpawnTime -= Time.deltaTime;
    // Droplet timing jitters; with 0.125 give or take 0.125 the next gap lies between 0 and 0.25
    // seconds.
    if (nextSpawnTime <= 0)
    {
      Transform newGuy = Instantiate(bloodPrefab, transform.position, Random.rotation) as Transform;
      // Droplets are parented here so they go with this object when the timed Destroy from Start
      // runs.
      newGuy.parent = transform;
      nextSpawnTime = spawnInterval + Random.Range(-spawnTimeGiveOrTake, spawnTimeGiveOrTake);
      maxStuffSpawned--;
    }
    
  }
  
  /// <summary>
  /// Any collision sets the spawn budget to zero, so no droplets spawn after the trail first
  /// touches something.
  /// </summary>
  void OnCollisionEnter ()
  {
    //If anything hits the base, stop spawning
    maxStuffSpawned = 0;    
  }
}
