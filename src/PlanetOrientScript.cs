/*
 * Each physics step turns the object so its up axis points away from the world origin.
 */
using UnityEngine;

public class PlanetOrientScript : MonoBehaviour {
  private Transform t;

  void Start() {
    t = transform;
    Orient();
  }

  void FixedUpdate() {
    Orient();
  }

  void Orient() {
    t.LookAt(Vector3.zero);
    t.Rotate(-90, 0, 0);
  }
}
