using UnityEngine;

public class SeekScript : MonoBehaviour {
  public GameObject Target;
  public float Speed = 5;

  void Update() {
    // Moves straight toward the target each frame; stands still without one.
    if (!Target) return;
    transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, Speed * Time.deltaTime);
  }
}
