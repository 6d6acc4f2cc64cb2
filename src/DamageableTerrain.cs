using UnityEngine;

/// <summary>
/// Spawns a dirt clod at the hit point, using the prefab's own rotation, and parents it here.
/// </summary>
public class DamageableTerrain : MonoBehaviour {
  public Transform dirtClodPrefab;


  // Use this for initialization
  void Start () {
  }
  
  // Update is called once per frame
  void Update () {    
  }
  
  //Instantiate a clump of dirt
  private void TakeDamage( Weapon.DamageInfo damage)
  {
    //create new piece of hit-up dirt
    Transform newHitGuy = (Instantiate(dirtClodPrefab, damage.hitLocation, dirtClodPrefab.rotation)) as Transform ;

    newHitGuy.parent = transform;
  }
  
}
