/*
 * Pulls the rigidbody toward the world origin with a force of mass times Acceleration.
 */
using UnityEngine;

public class GravityScript : MonoBehaviour {
  public float Acceleration = 9.8f;
  private Transform t;
  void Start() {
    t = transform;
  }

  void FixedUpdate() {  
    float gforce = rigidbody.mass * Acceleration;
    rigidbody.AddForce((-t.position).normalized * gforce);
  }
}
