/*
 * Runs a worker that, about once a second, chooses one job: walk to a recruiter that needs crew
 * and join it, walk to the nearest "Resource" object and gather from it, or carry a full load back
 * to its colony and deposit it. Think sets the SeekScript target for movement, and each job method
 * acts only once the colonist is within that job's radius.
 */
using UnityEngine;

public class ColonistScript : MonoBehaviour {
  public GameObject GatherEffect;
  public GameObject DepositEffect;
  public float MaxResources = 100;
  public float ThinkMinTime = 0.75f;
  public float ThinkMaxTime = 1.25f;
  public float GatherAmount = 10;
  public float GatherRadius = 2;
  public float DepositRadius = 3;
  public float CrewRadius = 3;

  private SeekScript seek;
  private float Resources;
  private GameObject Resource;
  private CrewScript Recruiter;
  private OwnerScript Owner;
  private Transform t;
  private GameObject Colony {
    get { return Owner.Parent; }
  }

  /// <summary>
  /// A new recruiter replaces the current one only when the current one is gone or already fully
  /// crewed.
  /// </summary>
  public void Recruit(GameObject o) {
    if (Recruiter && Recruiter.CrewNeeded) return;
    Recruiter = o.GetComponent<CrewScript>();
  }

  void Start() {
    t = transform;
    Owner = GetComponent<OwnerScript>();
    seek = GetComponent<SeekScript>();
    Think();
  }

  void Think() {
    // Prioritize recruitment
    if (Recruiter && Recruiter.CrewNeeded) {
      seek.Target = Recruiter.gameObject;
      Resource = null;
      Crew();
    }
    // Find resources
    else if (Resources < MaxResources) {
      Resource = FindNearestObjectWithTag("Resource");
      seek.Target = Resource;
      Gather();
    }
    // Return to base
    else {
      Resource = null;
      seek.Target = Colony;
      Deposit();
    }
    Invoke("Think", Random.Range(ThinkMinTime, ThinkMaxTime));
  }

  void Gather() {
    if (!Resource) return;
    float available = Mathf.Max(0, MaxResources - Resources);
    if (available <= 0) return;
    float distance = Vector3.Distance(Resource.transform.position, t.position);
    if (distance > GatherRadius) return;
    
    // Example: Resources 95 of 100 with GatherAmount 10 asks for 5; Resources grows by what Damage
    // reports as taken, which can be less or zero.
    float amount = Mathf.Min(available, GatherAmount);
    HealthScript health = Resource.GetComponent<HealthScript>();
    if (health) Resources += health.Damage(gameObject, amount);
    if (GatherEffect) Instantiate(GatherEffect, Resource.transform.position, Resource.transform.rotation);
  }

  void Deposit() {
    if (!Colony) return;
    if (Resources <= 0) return;
    float distance = Vector3.Distance(Colony.transform.position, t.position);
    if (distance > DepositRadius) return;
    
    Owner.Player.Deposit(Resources);
    if (DepositEffect) Instantiate(DepositEffect, transform.position, transform.rotation);
    // Reset only after a successful deposit; when out of range, the load is kept for the next
    // think.
    Resources = 0;
  }

  void Crew() {
    if (!Recruiter) return;
    float distance = Vector3.Distance(Recruiter.transform.position, t.position);
    if (distance > CrewRadius) return;
    
    // Joining consumes the colonist: it is destroyed only when Add accepts it.
    if (Recruiter.CrewNeeded && Recruiter.Add(gameObject)) Destroy(gameObject);
  }

  /// <summary>
  /// Linear scan over all tagged objects; returns null when none exist.
  /// </summary>
  GameObject FindNearestObjectWithTag(string tag) {
    GameObject[] objects = GameObject.FindGameObjectsWithTag(tag);
    GameObject closest = null;
    float closestDistance = float.MaxValue;
    Vector3 position = t.position;
    foreach (GameObject candidate in objects) {
      float distance = Vector3.Distance(candidate.transform.position, position);
      if (distance < closestDistance) {
	closest = candidate;
	closestDistance = distance;
      }
    }
    return closest;
  }
}
