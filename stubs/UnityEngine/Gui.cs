// Stand-in for the engine, which can't run here: screen, GUI and input, with no drawing.
using N = System.Numerics;

namespace UnityEngine;

public class Texture : Object { }

public class GUISkin : Object { }

public static class Screen {
  public static int width => 1920;
  public static int height => 1080;
}

public static class GUI {
  public static GUISkin skin;
  public static Color color = Color.white;
  public static int depth;
  public static Matrix4x4 matrix = new Matrix4x4 { m = N.Matrix4x4.Identity };

  public static void Label(Rect position, string text) { }

  public static void DrawTexture(Rect position, Texture image) { }

  // The other value when the mouse button went down this frame inside the rect, as GUI.matrix maps it.
  public static bool Toggle(Rect position, bool value, Texture image) {
    if (!Input.GetMouseButtonDown(0) || !N.Matrix4x4.Invert(matrix.m, out N.Matrix4x4 inverse)) return value;
    N.Vector2 p = N.Vector2.Transform(new N.Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y), inverse);
    bool inside = p.X >= position.x && p.X < position.x + position.width && p.Y >= position.y && p.Y < position.y + position.height;
    return inside ? !value : value;
  }
}

public enum KeyCode { None, Escape }

// Each input line of the host presses a key, or the mouse button, for one frame.
public static class Input {
  internal static string key;
  internal static bool mouseDown;

  public static Vector3 mousePosition { get; internal set; }
  public static bool anyKey => key != null;
  public static bool anyKeyDown => key != null;
  public static bool GetKeyDown(KeyCode code) => key == code.ToString();
  public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
}

public class Renderer : Component {
  public Material material;
}

public class Material : Object {
  public Color color = Color.white;
}

public class Light : Behaviour {
  public Color color = Color.white;
}

// Plays, silently, for the length of its clip from when it is made.
public class AudioSource : Behaviour {
  public float length;
  float start = Time.time;
  public bool isPlaying => Time.time < start + length;
}

public class ParticleSystem : Component {
  public float duration;
  float start = Time.time;
  public bool IsAlive() => Time.time < start + duration;
}
