/*
 * Drives a cube-built enemy: each frame it updates its awareness of the player from distance bands
 * and the EnemyVision flag, turns toward an aware target, and either walks or lunges on a timer.
 * The TakeDamage overloads push the body, spawn blood trails, lower health and show a hurt pose
 * that stalls Update for hurtInterval seconds. Poses are shown by toggling four child groups.
 * FixedUpdate replaces the object with a ragdoll once health reaches zero.
 */
using UnityEngine;

public class CubeaRaptor : MonoBehaviour {
  //debugging
  public bool debuggingOn;

  //Layout animating  
  public Transform openMouth;
  public Transform closedMouth;
  public Transform hurtPose;
  public Transform hurtPose2;
  
  public bool mouthOpen;
  public enum Pose {normal, attacking, hurt, hurt2};
  
  //reference to player
  public Player player;
  public bool awareOfPlayer;
  
  //hurtSoundList
  public System.Collections.Generic.List<AudioClip> hurtSoundList = new System.Collections.Generic.List<AudioClip>();
  public float hurtVolume = 0.33f;

  
  public float attackDelay;
  public float mouthDelay;
  public float hurtDelay;
  
  public Pose pose;
  
  //settings
  public float hearPlayerDistance = 5.0f;
  public float seePlayerDistance = 25.0f;
  public float seePlayerAngle = 60.0f;
  
  public float loseInterestDistance = 60.0f;
  
  public float damping = 1.0f;

  public float attackInterval = 3.0f;
  public float attackGiveOrTake = 0.5f;  
  public float mouthInterval = 1.0f;
  public float hurtInterval = 0.66f;
  public float attackJumpForce = 500.0f;
  public float attackJumpForceYComponent = 0.5f;
  
  public float walkForce = 50.0f; 
  
  public float attackDistance = 10.0f;
  public float minAngleToMoveForward = 15.0f;  
  
  public System.Collections.Generic.List<AudioClip> attackSoundList = new System.Collections.Generic.List<AudioClip>();
  
  public int health = 200;
  public bool dead;
  public Transform ragdoll;
  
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
  
  public EnemyVision vision;

  // Use this for initialization
  void Start () {
    //ASSUMPTION: there's only one player object!
    player = Player.player;
    
    bloodParent = player.bloodParent;
    bloodTrailPrefab = player.bloodTrailPrefab;
    
    attackDelay = attackInterval;
    SetPose(Pose.normal, true);
    
    vision = GetComponent<EnemyVision>();
  }
  
  
  /// <summary>
  /// Death is handled here rather than in TakeDamage, so health can go below zero first. The dead
  /// flag makes this block run once and makes TakeDamage ignore later hits.
  /// </summary>
  void FixedUpdate ()
  {
    if (health <= 0 && !dead)
    {
      Debug.Log(rigidbody.velocity);
    
      Transform newRagDoll = Instantiate(ragdoll, transform.position, transform.rotation) as Transform;
      // The ragdoll root and each direct child receive this body's linear and angular velocity as
      // an instant change, so the corpse keeps the live body's motion.
      newRagDoll.rigidbody.AddForce(rigidbody.velocity, ForceMode.VelocityChange);
      newRagDoll.rigidbody.AddTorque(rigidbody.angularVelocity, ForceMode.VelocityChange);
      
      //death sound
      
      
      int i = Random.Range(0,hurtSoundList.Count);
      newRagDoll.audio.PlayOneShot(hurtSoundList[i], hurtVolume);
    
      foreach (Transform child in newRagDoll) 
      {
        child.rigidbody.AddForce(rigidbody.velocity, ForceMode.VelocityChange);
        child.rigidbody.AddTorque(rigidbody.angularVelocity, ForceMode.VelocityChange);
      }    
      Destroy(gameObject);
      dead = true;
    }
    
  }
  
  // Update is called once per frame
  void Update () {    
    //don't move when "hurt"
    if (pose == Pose.hurt || pose == Pose.hurt2)
    {
      // While a hurt pose is shown, the rest of Update is skipped until hurtDelay runs out,
      // including the mouth pose switch at the end. After that, the end of Update replaces the
      // hurt pose.
      hurtDelay -= Time.deltaTime;
      if (hurtDelay > 0.0f)
        return;
    }
   
   
    //get player distance and angle
    float distanceToPlayer = (transform.position - player.transform.position).magnitude;
    // This angle uses the facing from before this frame's turn below, and it ranges from 0 to 180
    // degrees.
    float angle = Vector3.Angle(transform.forward,player.transform.position - transform.position);
    
    if(debuggingOn)
      Debug.Log("distance: " + distanceToPlayer + " Angle: " + angle);
   
   
    //determine state
    if (distanceToPlayer <= hearPlayerDistance)
    {
      // Awareness has three bands. Within hearPlayerDistance (5) it is set, and at or beyond
      // loseInterestDistance (60) it is cleared. In between, it is set only when vision sees the
      // player; otherwise the previous value stands.
      awareOfPlayer = true;
    }
    else if (distanceToPlayer >= loseInterestDistance)
    {
      awareOfPlayer = false;
    }
    else if(vision.seesPlayer)
    {
      awareOfPlayer = vision.seesPlayer;
    }
    
    //move accordingly
    if (awareOfPlayer)
    {
      Quaternion newRotation = Quaternion.LookRotation(player.transform.position - transform.position);
    
      // The Slerp by Time.deltaTime*damping covers a fraction of the remaining turn each frame. At
      // 60 frames per second with damping 1 that is about 1.7 percent, so the turn slows as it
      // closes.
      transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime*damping); 
      
      
      //attack when close to player
      if (angle <= minAngleToMoveForward)
      {
        // The attack timer runs only while the player is within both 15 degrees and
        // attackDistance, so the first lunge needs attackInterval seconds of such time. Outside
        // attackDistance it walks instead.
        if (distanceToPlayer <= attackDistance)//close = attack
        {
          attackDelay -= Time.deltaTime;
          if (attackDelay <= 0)
          {
            Vector3 toUseStep = player.transform.position - transform.position;
            toUseStep.Normalize();
            // The unit vector to the player is lifted by attackJumpForceYComponent before scaling.
            // For example, a level target along x gives (1, 0.5, 0) * 500 = (500, 250, 0) as an
            // impulse.
            toUseStep.y += attackJumpForceYComponent;
            toUseStep *= attackJumpForce;
            rigidbody.AddForce(toUseStep,ForceMode.Impulse);
            
            int i = Random.Range(0,attackSoundList.Count);
            audio.PlayOneShot(attackSoundList[i], 1.0f);
            // The next lunge waits 2.5 to 3.5 seconds with the defaults, and mouthDelay keeps the
            // attacking pose for mouthInterval seconds.
            attackDelay = attackInterval + Random.Range(-attackGiveOrTake, attackGiveOrTake);
            
            mouthDelay = mouthInterval;
          }
        }
        else//not close = go towardsPlayer
          rigidbody.AddForce(transform.forward * walkForce * Time.deltaTime);
      }
      
    }
    
    
    // The pose follows mouthDelay: attacking while it is positive, normal otherwise. SetPose
    // returns early when the pose is unchanged.
    if (mouthDelay > 0)
    {
      SetPose(Pose.attacking);
      mouthDelay -= Time.deltaTime;
    }
    else
      SetPose(Pose.normal);
    
  }
  
  
  /// <summary>
  /// A hit with full damage info pushes the body at the hit point as an instant velocity change and
  /// spawns blood there. It then passes through the int overload for health and pose.
  /// </summary>
  public void TakeDamage(Weapon.DamageInfo damage)
  {
    
    //first do physics push back
    rigidbody.AddForceAtPosition(damage.pushBackForceExerted, damage.hitLocation, ForceMode.VelocityChange);    
    SpawnBlood(damage.hitLocation, damage.hitNormal);
    TakeDamage(damage.damageAmount);
  }
  
  /// <summary>
  /// This overload is also reached directly with a plain int, which the Fist weapon sends through
  /// SendMessageUpwards.
  /// </summary>
  public void TakeDamage(int damage)
  {
    //if the thing is already dead, don't do anything
    if(dead)
      return;

  
    Debug.Log("taking damage");
    health -= damage;

    // Each hit restarts the hurt stall. The pose alternates: from hurt it goes to hurt2, and from
    // any other pose it goes to hurt.
    hurtDelay = hurtInterval;   
      
    //hurt animasyun!....get it? Ha ha ha.
    if (pose != Pose.hurt)
      SetPose(Pose.hurt);
    else
      SetPose(Pose.hurt2);
     
    //sound 
    int i = Random.Range(0,hurtSoundList.Count);
    audio.PlayOneShot(hurtSoundList[i], hurtVolume);
    
    //see player if you finally taste bullets
    awareOfPlayer = true;
 
  }
  
  /// <summary>
  /// Shows one pose by enabling the renderers, and any colliders, on the direct children of its
  /// group while disabling those of the other three groups.
  /// </summary>
  void SetPose(Pose newPose, bool forceChange = false)
  {
    // Skips work when the pose is unchanged unless forced, but a repeated hurt request is let
    // through so it can become hurt2.
    if (!forceChange && newPose == pose && pose != Pose.hurt)
      return;

    // A hurt request while already hurt is turned into hurt2, and pose is set both here and at the
    // end.
    if (newPose == pose && pose == Pose.hurt)
    {
      Debug.Log(" changinge to hurt2");
      newPose = Pose.hurt2;
      newPose = pose = Pose.hurt2;
    }
  
    switch (newPose)
    {
      case Pose.attacking:
        foreach (Transform bit in openMouth)
        {
          bit.renderer.enabled = true;
          if (bit.collider)
            bit.collider.enabled = true;
        }  
        
        foreach (Transform bit in closedMouth)
        {
          bit.renderer.enabled = false;
          if (bit.collider)
            bit.collider.enabled = false;
        }
            
        foreach (Transform bit in hurtPose)
        {
          bit.renderer.enabled = false;
          if (bit.collider)
            bit.collider.enabled = false;
        }     
                      
        foreach (Transform bit in hurtPose2)
        {
          bit.renderer.enabled = false;
          if (bit.collider)
            bit.collider.enabled = false;
        }  
      break;
      
      case Pose.hurt:
        foreach (Transform bit in openMouth)
        {
          bit.renderer.enabled = false;
          if (bit.collider)
            bit.collider.enabled = false;
        }  
        
        foreach (Transform bit in closedMouth)
        {
          bit.renderer.enabled = false;
          if (bit.collider)
            bit.collider.enabled = false;
        }
            
        foreach (Transform bit in hurtPose)
        {
          bit.renderer.enabled = true;
          if (bit.collider)
            bit.collider.enabled = true;
        }     
        
        foreach (Transform bit in hurtPose2)
        {
          bit.renderer.enabled = false;
          if (bit.collider)
            bit.collider.enabled = false;
        }  
      break;
      
      case Pose.hurt2:
      Debug.Log("Hurt2");
        foreach (Transform bit in openMouth)
        {
          bit.renderer.enabled = false;
          if (bit.collider)
            bit.collider.enabled = false;
        }  
        
        foreach (Transform bit in closedMouth)
        {
          bit.renderer.enabled = false;
          if (bit.collider)
            bit.collider.enabled = false;
        }
            
        foreach (Transform bit in hurtPose)
        {
          bit.renderer.enabled = false;
          if (bit.collider)
            bit.collider.enabled = false;
        }     
        
        foreach (Transform bit in hurtPose2)
        {
          bit.renderer.enabled = true;
          if (bit.collider)
            bit.collider.enabled = true;
        }  
      break;
      
      default:
      Debug.Log("defaukt");
        foreach (Transform bit in openMouth)
        {
          bit.renderer.enabled = false;
          if (bit.collider)
            bit.collider.enabled = false;
        }  
        
        foreach (Transform bit in closedMouth)
        {
          bit.renderer.enabled = true;
          if (bit.collider)
            bit.collider.enabled = true;
        }
            
        foreach (Transform bit in hurtPose)
        {
          bit.renderer.enabled = false;
          if (bit.collider)
            bit.collider.enabled = false;
        }     
        
        foreach (Transform bit in hurtPose2)
        {
          bit.renderer.enabled = false;
          if (bit.collider)
            bit.collider.enabled = false;
        }  
       break;
    }

    
    
    pose = newPose;
  }
  
  private void SpawnBlood(Vector3 worldPoint, Vector3 reflectionNormal)
  {
    // Random.Range with ints excludes its maximum, so the count is bloodTrailsToSpawn plus -3 to
    // +3, giving 1 to 7 trails with the defaults.
    int amountToSpawn = bloodTrailsToSpawn + Random.Range(-bloodTrailsGiveOrTake, bloodTrailsGiveOrTake+1);
    // The forward direction reflected about the hit normal, negated below, is the base direction
    // of the spray.
    Vector3 backOnBlood = Vector3.Reflect(transform.forward, reflectionNormal);
    
    for (int i=0; i<amountToSpawn; ++i)
    {
      Transform newBit = Instantiate(bloodTrailPrefab, worldPoint, Random.rotation) as Transform;
      
      //velocity only varies the speed
      float curVel = bloodTrailVelocity + Random.Range(-bloodTrailVelocityGiveOrTake, bloodTrailVelocityGiveOrTake);
          
      //to derive direction, use a cone of space directly behind our reflected point      
      Vector3 newVel = Vector3.Slerp(-backOnBlood, new Vector3(Random.Range(-1.0f, 1.0f),Random.Range(-1.0f, 1.0f),Random.Range(-1.0f, 1.0f)), maxBloodTrailDeviationAngle/360.0f);
      // The base direction is slerped toward a random vector by maxBloodTrailDeviationAngle/360
      // (about 0.042 for 15), then scaled by a speed of 2.5 to 7.5.
      newVel *= curVel;          
      // An upward component of 3.5 to 6.5 is added after scaling, so it does not depend on the
      // speed.
      newVel.y += bloodUpComponent + Random.Range(-bloodUpComponentGiveOrTake, bloodUpComponentGiveOrTake);
      
      newBit.rigidbody.AddForce(newVel, ForceMode.VelocityChange);
      newBit.parent = bloodParent;
    }
    
  }
}
