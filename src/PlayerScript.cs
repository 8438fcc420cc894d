/*
 * Holds one player's money and the lists of objects it owns. OwnerScript registers and unregisters
 * objects, and each frame destroyed entries are dropped. Purchase charges a prefab's cost before
 * instantiating it and assigning this player as owner. Nearest lookups scan these lists, and
 * hostility is simply being a different player.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerScript : MonoBehaviour {
  public string Name = "Player";
  public float Money = 1000;
  public Color Tint = Color.red;
  public Material TintMaterial;
  public List<GameObject> Owned;
  public List<GameObject> Structures;
  public List<GameObject> Units;
  public List<GameObject> Colonists;

  void Start() {
    // The lists are rebuilt empty here, so anything set in the inspector is discarded.
    Structures = new List<GameObject>();
    Colonists = new List<GameObject>();
    Owned = new List<GameObject>();
    Units = new List<GameObject>();
  }

  void Update() {
    // Unity's null check is true for destroyed objects, so these calls remove them.
    Structures.RemoveAll(Destroyed);
    Colonists.RemoveAll(Destroyed);
    Owned.RemoveAll(Destroyed);
    Units.RemoveAll(Destroyed);
  }

  static bool Destroyed(GameObject o) {
    return o == null;
  }

  public void Deposit(float amount) {
    Money += amount;
  }

  public void Withdraw(float amount) {
    Money -= amount;
  }

  public bool CanPurchase(GameObject o) {
    PurchaseableScript purchaseable = o.GetComponent<PurchaseableScript>();
    if (!purchaseable) return false;
    return purchaseable.Cost <= Money;
  }

  public GameObject Purchase(GameObject o) {
    if (!o || !CanPurchase(o)) return null;
    PurchaseableScript purchaseable = o.GetComponent<PurchaseableScript>();
    // Cost is at most Money here, so the withdrawal leaves Money non-negative.
    Withdraw(purchaseable.Cost);
    GameObject purchase = Instantiate(o) as GameObject;
    OwnerScript owner = purchase.GetComponent<OwnerScript>();
    // Ownership takes effect on the instance's next OwnerScript update, which registers it here.
    if (owner) owner.Player = this;
    return purchase;
  }

  public void Register(GameObject o) {
    // An object can land in several lists: every registered object goes into Owned, and a colonist
    // can also be in Structures or Units by tag.
    if (o) Owned.Add(o);
    if (o && o.tag == "Structure") Structures.Add(o);
    if (o && o.tag == "Unit") Units.Add(o);
    if (o && o.GetComponent<ColonistScript>()) Colonists.Add(o);
  }

  public void Unregister(GameObject o) {
    if (o) Owned.Remove(o);
    if (o && o.tag == "Structure") Structures.Remove(o);
    if (o && o.tag == "Unit") Units.Remove(o);
    if (o && o.GetComponent<ColonistScript>()) Colonists.Remove(o);
  }

  public bool IsHostileTo(PlayerScript p) {
    // Any other player, or null, counts as hostile.
    return p != this;
  }

  public bool IsHostileTo(GameObject o) {
    if (!o) return false;
    OwnerScript os = o.GetComponent<OwnerScript>();
    if (!os) return false;
    return IsHostileTo(os.Player);
  }

  public GameObject NearestColonist(GameObject o) {
    return Nearest(Colonists, o);
  }

  public GameObject NearestStructure(GameObject o) {
    return Nearest(Structures, o);
  }

  public GameObject NearestUnit(GameObject o) {
    return Nearest(Units, o);
  }

  public GameObject NearestOwned(GameObject o) {
    return Nearest(Owned, o);
  }

  /// <summary>
  /// Returns null for an empty list; on equal distances the earlier entry wins.
  /// </summary>
  GameObject Nearest(List<GameObject> list, GameObject o) {
    GameObject nearest = null;
    float closestDistance = float.MaxValue;
    Vector3 position = o.transform.position;
    foreach (GameObject candidate in list) {
      if (candidate == null) continue;
      float distance = Vector3.Distance(candidate.transform.position, position);
      if (distance >= closestDistance) continue;
      nearest = candidate;
      closestDistance = distance;
    }
    return nearest;
  }
}
