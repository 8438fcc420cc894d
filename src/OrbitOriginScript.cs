/*
 * Rotates the object around the world origin about Axis at AngularSpeed degrees per second.
 */
using UnityEngine;

public class OrbitOriginScript : MonoBehaviour {
  public float AngularSpeed;
  public Vector3 Axis = Vector3.up;

  private Transform t;

  void Start() {
    t = transform;
  }

  void Update() {
    t.RotateAround(Vector3.zero, Axis, AngularSpeed * Time.deltaTime);
  }
}
