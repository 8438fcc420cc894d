/*
 * Drives a computer player: on a random timer it picks a random purchasable prefab, buys it
 * through the PlayerScript on the same object, and positions the new instance near its existing
 * structures. Each candidate spot is a random point around one owned structure, and the spot whose
 * summed distance to all structures is largest wins.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIPlayerScript : MonoBehaviour {
  public GameObject[] PurchaseTypes;
  public float ThinkMinTime = 2;
  public float ThinkMaxTime = 10;
  public float PlacementMinDistance = 5;
  public float PlacementMaxDistance = 20;

  private PlayerScript Player;

  void Start() {
    Player = GetComponent<PlayerScript>();
    ScheduleThink();
  }

  /// <summary>
  /// The interval is drawn anew for each think, between ThinkMinTime and ThinkMaxTime seconds.
  /// </summary>
  void ScheduleThink() {
    Invoke("Think", Random.Range(ThinkMinTime, ThinkMaxTime));
  }

  void Think() {
    // Rescheduled first so the early returns below do not end the loop.
    ScheduleThink();
    GameObject selection = SelectStructureToBuild();
    if (!selection) return;
    GameObject instance = Player.Purchase(selection);
    if (!instance) return;
    PlaceStructure(instance);
  }

  GameObject SelectStructureToBuild() {
    if (PurchaseTypes.Length == 0) return null;
    int index = Random.Range(0, PurchaseTypes.Length);
    return PurchaseTypes[index];
  }

  void PlaceStructure(GameObject o) {
    List<Vector3> candidates = GetPlacementCandidates();
    // With no structures the candidate list is empty and the chosen point is Vector3.zero.
    Vector3 position = SelectBestPlacementCandidate(candidates);
    o.transform.parent = transform;
    // The chosen point is scaled by 1.5 from the world origin.
    o.transform.position = position * 1.5f;
  }

  List<Vector3> GetPlacementCandidates() {
    List<Vector3> candidates = new List<Vector3>();
    foreach (GameObject structure in Player.Structures) {
      if (!structure) continue;
      float distance = Random.Range(PlacementMinDistance, PlacementMaxDistance);
      candidates.Add(structure.transform.position + Random.onUnitSphere * distance);
    }
    return candidates;
  }

  Vector3 SelectBestPlacementCandidate(List<Vector3> candidates) {
    float bestScore = float.MinValue;
    Vector3 bestCandidate = Vector3.zero;
    foreach (Vector3 candidate in candidates) {
      float score = GetPlacementCandidateScore(candidate);
      // Strictly greater, so on equal scores the earlier candidate is kept.
      if (score <= bestScore) continue;
      bestScore = score;
      bestCandidate = candidate;
    }
    return bestCandidate;
  }

  float GetPlacementCandidateScore(Vector3 candidate) {
    float score = 0;
    foreach (GameObject structure in Player.Structures) {
      if (!structure) continue;
      score += Vector3.Distance(structure.transform.position, candidate);
    }
    return score;
  }
}
