/*
 * Flies a homing missile. It launches along its local minus-y axis, steers each physics step
 * toward the target's predicted position, and detonates on touching a solid collider after
 * ArmingTime or when Lifetime runs out. The blast hurts hostile objects with health inside
 * BlastRadius and pushes their rigidbodies. The projectile itself is passed as the damage source,
 * so HealthScript pays the bounty to its owner.
 */
using UnityEngine;

public class ProjectileScript : MonoBehaviour {
  public GameObject Source, Target;
  public float BlastRadius = 5;
  public float BlastForce = 100;
  public float Damage = 50;
  public float Lifetime = 5;
  public float ArmingTime = 0.5f;
  public float Acceleration = 50;
  public float StartSpeed = 5;
  public bool BlastAffectsMultiple = false;
  public GameObject ExplosionType;
  public float Jitter = 3;
  public float Lead = 1.0f;
  public float DeathDelay = 0.25f;

  private Transform t;
  private OwnerScript Owner;
  private float start;

  void Start() {
    start = Time.time;
    t = transform;
    rigidbody.velocity = t.localRotation * new Vector3(0, -StartSpeed, 0);
    t.LookAt(t.position + rigidbody.velocity);
    // Pointing forward along the velocity and then tilting makes the local minus-y axis face the
    // direction of travel.
    t.Rotate(-90, 0, 0);
    Owner = GetComponent<OwnerScript>();
  }

  void FixedUpdate() {
    if (Target != null) {
      Vector3 targetPosition = Target.transform.position;
      // Example: a target velocity of (10,0,0) with Lead 1 aims 10 units ahead, plus a random
      // offset of up to Jitter.
      Vector3 leadPosition = targetPosition + (Target.rigidbody.velocity * Lead) + Random.insideUnitSphere * Jitter;
      Vector3 direction = leadPosition - t.position;
      direction.Normalize();
      direction *= Acceleration;
      rigidbody.AddForce(direction);
    }
    t.LookAt(t.position + rigidbody.velocity);
    t.Rotate(-90, 0, 0);
  }

  void Update() {
    if (Time.time >= start + Lifetime) Detonate();
  }

  void OnTriggerEnter(Collider other) {
    if (other.isTrigger) return;
    if (Time.time >= start + ArmingTime) Detonate();
  }

  void Detonate() {
    // The disabled collider marks a spent projectile, so Detonate runs only once.
    if (!collider.enabled) return;
    collider.enabled = false;
    DamageArea(t.position, BlastRadius, Damage);
    Instantiate(ExplosionType, t.position, t.rotation);
    Invoke("Die", DeathDelay);
  }

  void Die() {
    Destroy(gameObject);
  }

  void DamageArea(Vector3 location, float radius, float damage) {
    Collider[] hit = Physics.OverlapSphere(location, radius);
    foreach (Collider c in hit) {
      if (!Hurt(c.gameObject, damage)) continue;
      if (c.rigidbody) c.rigidbody.AddExplosionForce(BlastForce, location, radius);
      // Without BlastAffectsMultiple, only the first object actually hurt is affected.
      if (!BlastAffectsMultiple) break;
    }
  }

  bool Hurt(GameObject target, float damage) {
    if (!target) return false;
    if (!Owner.Player.IsHostileTo(target)) return false;
    HealthScript health = target.GetComponent<HealthScript>();
    if (!health || !health.CanTakeDamage(gameObject, damage)) return false;
    float dealt = health.Damage(gameObject, damage);
    return dealt > 0;
  }
}
