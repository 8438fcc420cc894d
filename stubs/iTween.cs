// Stands in for the tween library: its two colour tweens, run on the engine's frames.
using UnityEngine;

public class iTween : MonoBehaviour {
  private Color from, to;
  private float start, duration;

  // From the colour the object has now to the given one.
  public static void ColorTo(GameObject target, Color color, float time) {
    Tween(target, GetColor(target), color, time);
  }

  // From the given colour back to the colour the object has now.
  public static void ColorFrom(GameObject target, Color color, float time) {
    Tween(target, color, GetColor(target), time);
  }

  static void Tween(GameObject target, Color from, Color to, float time) {
    iTween tween = target.AddComponent<iTween>();
    tween.from = from;
    tween.to = to;
    tween.start = Time.time;
    tween.duration = time;
    SetColor(target, from);
  }

  void Update() {
    float t = (Time.time - start) / duration;
    SetColor(gameObject, Color.Lerp(from, to, t));
    if (t >= 1) Destroy(this);
  }

  // The renderer's material colour or, without one, the light's.
  static Color GetColor(GameObject o) {
    if (o.renderer && o.renderer.material) return o.renderer.material.color;
    Light l = o.GetComponent<Light>();
    return l ? l.color : Color.white;
  }

  static void SetColor(GameObject o, Color color) {
    Light l = o.GetComponent<Light>();
    if (o.renderer && o.renderer.material) o.renderer.material.color = color;
    else if (l) l.color = color;
  }
}
