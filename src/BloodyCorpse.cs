using UnityEngine;

/// <summary>
/// Physics body that bleeds when hit; pulls its blood prefab and parent from the single Player
/// instance.
/// </summary>
public class BloodyCorpse : MonoBehaviour {
  public Transform bloodTrailPrefab;
  public Transform bloodParent;
  
  //bloodSpawnSettings
  public int bloodTrailsToSpawn = 4;
  public int bloodTrailsGiveOrTake = 3;

  //velocity of blood goes from hitLocation towards reversal of our forward; but DEITATED by its hitNormal
  public float maxBloodTrailDeviationAngle = 15.0f;  

  public float bloodTrailVelocity = 5.0f;
  public float bloodTrailVelocityGiveOrTake = 2.5f;
  public float bloodUpComponent = 5.0f;
  public float bloodUpComponentGiveOrTake = 1.5f;
  

  // Use this for initialization
  void Start () {
    //ASSUMPTION: there's only one player object!
    bloodParent = Player.player.bloodParent;
    bloodTrailPrefab = Player.player.bloodTrailPrefab;
  }
  
  // Update is called once per frame
  void Update () {    

  }
  
  public void TakeDamage(int damage)
  {
  }
  
  /// <summary>
  /// Push comes first, then blood; no health is kept here, so the int overload does nothing.
  /// </summary>
  public void TakeDamage(Weapon.DamageInfo damage)
  {
    
    //first do physics push back
    rigidbody.AddForceAtPosition(damage.pushBackForceExerted, damage.hitLocation, ForceMode.VelocityChange);    
    SpawnBlood(damage.hitLocation, damage.hitNormal);
  }
  
  private void SpawnBlood(Vector3 worldPoint, Vector3 reflectionNormal)
  {
    // The upper bound is exclusive for ints, hence +1: 4 give or take 3 gives 1 to 7 trails.
    int amountToSpawn = bloodTrailsToSpawn + Random.Range(-bloodTrailsGiveOrTake, bloodTrailsGiveOrTake+1);
    // Reflects our forward about the hit normal; the negated result is the base direction for the
    // blood.
    Vector3 backOnBlood = Vector3.Reflect(transform.forward, reflectionNormal);
    
    for (int i=0; i<amountToSpawn; ++i)
    {
      Transform newBit = Instantiate(bloodTrailPrefab, worldPoint, Random.rotation) as Transform;
      
      //velocity only varies the speed
      float curVel = bloodTrailVelocity + Random.Range(-bloodTrailVelocityGiveOrTake, bloodTrailVelocityGiveOrTake);
          
      //to derive direction, use a cone of space directly behind our reflected point      
      Vector3 newVel = Vector3.Slerp(-backOnBlood, new Vector3(Random.Range(-1.0f, 1.0f),Random.Range(-1.0f, 1.0f),Random.Range(-1.0f, 1.0f)), maxBloodTrailDeviationAngle/360.0f);
      // Slerp at 15/360 keeps the direction close to the base; scaling afterwards sets the speed
      // and the random vector adds spread.
      newVel *= curVel;          
      newVel.y += bloodUpComponent + Random.Range(-bloodUpComponentGiveOrTake, bloodUpComponentGiveOrTake);
      
      newBit.rigidbody.AddForce(newVel, ForceMode.VelocityChange);
      // Parented after the force is applied, under the shared blood parent.
      newBit.parent = bloodParent;
    }
    
  }
}
