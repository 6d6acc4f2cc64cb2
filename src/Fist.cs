using UnityEngine;

/// <summary>
/// Melee weapon that hits whatever its colliders touch while the punch animation plays; punchDelay
/// allows only one hit per interval.
/// </summary>
public class Fist : Weapon {
  public Transform hitSFXspawnPoint;
  public float punchDelay;
  public Transform bloodTrailPrefab;
  public Transform bloodParent;

  public bool isBeingPutAway;
  
  public AnimationClip putAwayAnimation;
  public AnimationClip pullOutAnimation;

  //audio
  //contact audio  
  public float punchVelocity = 100;
  public float punchVelocityGiveOrTake = 7;
  public float punchInterval = 0.25f;
  public System.Collections.Generic.List<Transform> contactAudioPrefabList = new System.Collections.Generic.List<Transform>();
  
  //bloodSpawnSettings
  public int bloodTrailsToSpawn = 4;
  public int bloodTrailsGiveOrTake = 3;

  //velocity of blood goes from hitLocation towards our forward; but DEITATED by its hitNormal
  public float maxBloodTrailDeviationAngle = 15.0f;  

  public float bloodTrailVelocity = 5.0f;
  public float bloodTrailVelocityGiveOrTake = 2.5f;
  public float bloodUpComponent = 5.0f;
  public float bloodUpComponentGiveOrTake = 1.5f;

  public bool weaponReady = true;
  
  public int punchDamage = 20;
  public int punchDamageGiveOrTake = 10;

  // Use this for initialization
  void Start () {
    //ASSUMPTION: there's only one player object!
    bloodParent = Player.player.bloodParent;
  }
  
  // Update is called once per frame
  void Update () {
    punchDelay -= Time.deltaTime; 
  }
  
  public void PrimaryFire ()
  {  
    //prep for melee action
    if (animation.isPlaying || isBeingPutAway || !weaponReady)  
      return; 
  
    {  
      Debug.Log("Fire");
      
      //Call Animations
      animation.Play();
        
      //play shooting sound
      audio.Play();
    }    
  }
  
  public void OnCollisionEnter(Collision col)
  {
      // Contacts count only during the animation and after punchDelay has run out.
      if (!animation.isPlaying || punchDelay > 0.0f)
  return;
  
    Debug.Log(col.gameObject.name);
    Rigidbody myRigidbody = col.rigidbody;
  
    Transform currentTransform = col.transform;    
    // Walks up the parents to the nearest rigidbody, so hits on child colliders push and damage
    // the owning body.
    while (currentTransform && !myRigidbody)
    {
      currentTransform = currentTransform.parent;    
      if (currentTransform)
        myRigidbody = currentTransform.rigidbody;
    }
    
    if (myRigidbody)
      {
        myRigidbody.AddForce(transform.forward * (punchVelocity + Random.Range(-punchVelocityGiveOrTake, punchVelocityGiveOrTake)), ForceMode.Impulse);
        
        //hMMMMMMM, pass damage amount through to impulse?
        myRigidbody.gameObject.SendMessageUpwards("TakeDamage",punchDamage + Random.Range(-punchDamageGiveOrTake, punchDamageGiveOrTake), SendMessageOptions.DontRequireReceiver);
      }
    else
      Debug.LogWarning("Couldn't find rigidbody for " + col.gameObject.name);
    
    //Instantiate sounds
    int i = Random.Range(0,contactAudioPrefabList.Count);
    // The sound and the cooldown happen even when no rigidbody was found.
    Instantiate(contactAudioPrefabList[i], hitSFXspawnPoint.position, Quaternion.identity);
    
    punchDelay = punchInterval;
    
    //create blood
    SpawnBlood(col.contacts[0].normal);
  }
  
  public void OnTriggerEnter(Collider other)
  {
  
    if (!animation.isPlaying || punchDelay > 0.0f)
  return;
  
    Debug.Log(other.gameObject.name);
    Rigidbody myRigidbody = other.rigidbody;
    
    Transform currentTransform = other.transform;    
    while (currentTransform && !myRigidbody)
    {
      currentTransform = currentTransform.parent;    
      if (currentTransform)
        myRigidbody = currentTransform.rigidbody;
    }
    
    if (myRigidbody)
      {
        myRigidbody.AddForce(transform.forward * (punchVelocity + Random.Range(-punchVelocityGiveOrTake, punchVelocityGiveOrTake)), ForceMode.Impulse);

        //hMMMMMMM, pass damage amount through to impulse?
        myRigidbody.gameObject.SendMessageUpwards("TakeDamage",punchDamage + Random.Range(-punchDamageGiveOrTake, punchDamageGiveOrTake), SendMessageOptions.DontRequireReceiver);
      }
    else
      Debug.LogWarning("Couldn't find rigidbody for " + other.gameObject.name);      
    
    //Instantiate sounds
    int i = Random.Range(0,contactAudioPrefabList.Count);
    Instantiate(contactAudioPrefabList[i], hitSFXspawnPoint.position, Quaternion.identity);
    
    punchDelay = punchInterval;
    
    //create blood
    SpawnBlood(Vector3.zero);
  }
  
    private void SpawnBlood(Vector3 reflectionNormal)
  {
    int amountToSpawn = bloodTrailsToSpawn + Random.Range(-bloodTrailsGiveOrTake, bloodTrailsGiveOrTake+1);
    // Unlike the enemies, no negation here: blood sprays along the reflected punch direction.
    Vector3 backOnBlood = Vector3.Reflect(transform.forward, reflectionNormal);
    
    for (int i=0; i<amountToSpawn; ++i)
    {
      // Blood spawns at the effect point, not at the contact.
      Transform newBit = Instantiate(bloodTrailPrefab, hitSFXspawnPoint.position, Random.rotation) as Transform;
      
      //velocity only varies the speed
      float curVel = bloodTrailVelocity + Random.Range(-bloodTrailVelocityGiveOrTake, bloodTrailVelocityGiveOrTake);
          
      //to derive direction, use a cone of space directly behind our reflected point      
      Vector3 newVel = Vector3.Slerp(backOnBlood, new Vector3(Random.Range(-1.0f, 1.0f),Random.Range(-1.0f, 1.0f),Random.Range(-1.0f, 1.0f)), maxBloodTrailDeviationAngle/360.0f);
      newVel *= curVel;          
      newVel.y += bloodUpComponent + Random.Range(-bloodUpComponentGiveOrTake, bloodUpComponentGiveOrTake);
      
      newBit.rigidbody.AddForce(newVel, ForceMode.VelocityChange);
      newBit.parent = bloodParent;
    }
    
  }
  
  public void PutAwayWeapon()
  {
    isBeingPutAway = true;
    weaponReady = false;
    // weaponReady stays false until WeaponIsEquipped runs.
    animation.Play(putAwayAnimation.name);
  }
  
  //signals to player script that the new weapon is ready for action
  public void WeaponIsEquipped()
  {
    weaponReady = true;
    Player.player.WeaponEquipped();
  }
  
  //special function that's called through an animation event
  //gets rid of weapon's renderers and colliders
  public void FistHasBeenPutAway()
  {
    //remove parent
    renderer.enabled = false;
    collider.enabled = false;
    
    //remove child (can't use null keyword... go figure)
    Transform child = transform.GetChild(0);
    child.renderer.enabled = false;
    child.collider.enabled = false;
   
    //remove grandchild
    child = child.GetChild(0);
    child.renderer.enabled = false;
    child.collider.enabled = false;
    
    //call player's don weapon script or whatever
    Player.player.WeaponDoneBeingPutAway();
  }
  
  /// <summary>
  /// Shows the same three levels that FistHasBeenPutAway hid, then plays pull-out.
  /// </summary>
  public void PullOutWeapon()
  {
  Debug.Log("Pulling out fist");
    isBeingPutAway = false;    
    
    //show parent
    renderer.enabled = true;
    collider.enabled = true;
    
    //show child (can't use null keyword... go figure)
    Transform child = transform.GetChild(0);
    child.renderer.enabled = true;
    child.collider.enabled = true;
   
    //show grandchild
    child = child.GetChild(0);
    child.renderer.enabled = true;
    child.collider.enabled = true;
    
    //Call Animations
    animation.Play(pullOutAnimation.name);
    
  }
    
}
