/*
 * Each frame sets seesPlayer from the player's distance and its angle off this object's forward
 * direction, and CubeaRaptor reads that flag. The player is found once, in Start, by type search.
 */
using UnityEngine;

public class EnemyVision : MonoBehaviour {
  public Player player;
  public bool seesPlayer;
  
  public bool debuggingOn;

  //settings
  public float visionDistance = 25.0f;
  public float visionAngle = 40.0f;


  // Use this for initialization
  void Start () {
    player = FindObjectOfType(typeof(Player)) as Player;
  }
  
  // Update is called once per frame
  void Update () {    
    //get player distance and angle
    float distanceToPlayer = (transform.position - player.transform.position).magnitude;
    
    if (distanceToPlayer > visionDistance)
    {
      seesPlayer = false;
      return;
    }
  
    float angle = Vector3.Angle(transform.forward,player.transform.position - transform.position);
    
    if(debuggingOn)
      Debug.Log("Angle: " + angle);
    
    // Vector3.Angle returns 0 to 180 degrees, so a visionAngle of 40 gives a cone 80 degrees wide.
    if (angle <= visionAngle)
    {
       seesPlayer = true;
    }
    else
      seesPlayer = false;
  }
}
