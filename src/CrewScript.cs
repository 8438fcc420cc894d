/*
 * Counts colonists absorbed into this object. Once a second, while short of CrewRequired, it asks
 * the owning player's nearest colonist to come, and Add accepts one at a time until the count is
 * reached.
 */
using UnityEngine;

public class CrewScript : MonoBehaviour {
  public GameObject CrewCompleteEffect;
  public int CrewRequired = 1;

  private OwnerScript Owner;
  private int Crew;

  public bool CrewComplete {
    get { return Crew >= CrewRequired; }
  }

  public bool CrewNeeded {
    get { return Crew < CrewRequired; }
  }

  void Start() {
    Owner = GetComponent<OwnerScript>();
    InvokeRepeating("UpdateCrew", 1, 1);
  }

  void UpdateCrew() {
    if (CrewNeeded) Request();    
  }

  void Request() {
    GameObject o = Owner.Player.NearestColonist(gameObject);
    ColonistScript script = !o ? null : o.GetComponent<ColonistScript>();
    if (script) script.Recruit(gameObject);
  }

  public bool Add(GameObject o) {
    if (CrewNeeded) {
      Crew++;
      // Example: with CrewRequired 2, only the second add spawns the effect.
      if (CrewComplete && CrewCompleteEffect) Instantiate(CrewCompleteEffect, transform.position, transform.rotation);
      return true;
    }
    return false;
  }
}
