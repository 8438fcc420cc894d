/*
 * Destroys the object once its audio has stopped and its particle system, if any, has no live
 * particles.
 */
using UnityEngine;

public class EffectCleanupScript : MonoBehaviour {
  private ParticleSystem particles;

  void Start() {
    particles = GetComponent<ParticleSystem>();
  }

  void Update() {
    if (audio.isPlaying) return;
    if (!particles) {
      Destroy(gameObject);
      return;
    }
    if (particles.IsAlive()) return;
    Destroy(gameObject);
  }
}
