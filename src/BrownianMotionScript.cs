/*
 * Pushes the rigidbody each physics step with a random force of up to Magnitude.
 */
using UnityEngine;

public class BrownianMotionScript : MonoBehaviour {
  public float Magnitude = 9.8f;

  void FixedUpdate() {
    rigidbody.AddForce(Random.insideUnitSphere * Magnitude);
  }
}
