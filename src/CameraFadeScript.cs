using UnityEngine;

public class CameraFadeScript : MonoBehaviour {
  public Texture FadeTexture;

  private Color from = new Color(0, 0, 0, 0);
  private Color to = new Color(0, 0, 0, 0);
  private Color current = new Color(0, 0, 0, 0);
  private float start;
  private float duration;
  private int depth;

  /// <summary>
  /// Fades the full-screen overlay from its present colour to the given one over duration seconds.
  /// </summary>
  public void StartFade(Color color, float duration, int depth) {
    from = current;
    to = color;
    start = Time.time;
    this.duration = duration;
    this.depth = depth;
  }

  void OnGUI() {
    current = Color.Lerp(from, to, duration > 0 ? (Time.time - start) / duration : 1);
    if (current.a <= 0) return;
    GUI.depth = depth;
    GUI.color = current;
    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), FadeTexture);
  }
}
