/*
 * Tracks hit points. Damage takes at most the remaining health and spawns a critical-damage effect
 * once health falls to the threshold. On reaching zero it destroys the object and pays Bounty to
 * the source's owner.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour {
  public GameObject DeathEffect;
  public GameObject CriticalDamageEffect;
  public float Health = 100;
  public float Bounty = 100;
  public float CriticalDamageThreshold = 50;

  private Transform t;
  private GameObject criticalDamageInstance;
  private GameObject lastDamageSource;

  void Start() {
    t = transform;
  }

  void Update() {
    // Cleared each frame, so one source can deal damage at most once per frame.
    lastDamageSource = null;
  }

  public bool CanTakeDamage(GameObject source, float damage) {
    if (source == lastDamageSource) return false;
    if (Health <= 0) return false;
    return true;
  }

  public float Damage(GameObject source, float damage) {
    if (!CanTakeDamage(source, damage)) return 0;
    // Example: Health 30 and damage 50 take 30, leaving 0.
    float amountTaken = Mathf.Min(Health, damage);
    Health -= amountTaken;
    if (Health <= CriticalDamageThreshold && CriticalDamageEffect && !criticalDamageInstance) {
      criticalDamageInstance = Instantiate(CriticalDamageEffect, t.position, t.rotation) as GameObject;
      criticalDamageInstance.transform.parent = t;
    }
    if (Health <= 0) Die(source);
    lastDamageSource = source;
    return amountTaken;
  }

  public void Die(GameObject source) {
    Destroy(gameObject);
    // Destroy takes effect after the frame, so t is still readable here.
    if (DeathEffect) Instantiate(DeathEffect, t.position, t.rotation);
    OwnerScript owner = source.GetComponent<OwnerScript>();
    if (owner) owner.Player.Deposit(Bounty);
  }
}
