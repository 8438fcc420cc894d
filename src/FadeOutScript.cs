/*
 * On start, tweens the object's color to black over Duration seconds.
 */
using UnityEngine;

public class FadeOutScript : MonoBehaviour {
  public float Duration = 0.5f;

  void Start() {
    iTween.ColorTo(gameObject, Color.black, Duration);
  }
}
