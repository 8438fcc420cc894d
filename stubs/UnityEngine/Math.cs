// Stand-in for the engine, which can't run here: its maths, forward +Z, up +Y, angles in degrees.
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3 {
  public float x, y, z;

  public Vector3(float x, float y, float z) {
    this.x = x;
    this.y = y;
    this.z = z;
  }

  internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
  internal N.Vector3 n => new N.Vector3(x, y, z);

  public static Vector3 zero => new Vector3(0, 0, 0);
  public static Vector3 up => new Vector3(0, 1, 0);
  public float magnitude => n.Length();
  public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
  public void Normalize() => this = normalized;

  public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
  public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
  public static Vector3 operator -(Vector3 a) => new Vector3(-a.n);
  public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.n * f);
  public static Vector3 operator *(float f, Vector3 a) => a * f;
  public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.n / f);
  public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
  public static float Dot(Vector3 a, Vector3 b) => N.Vector3.Dot(a.n, b.n);

  public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistance) {
    Vector3 d = target - current;
    return d.magnitude <= maxDistance ? target : current + d.normalized * maxDistance;
  }
}

public struct Quaternion {
  internal N.Quaternion q;

  Quaternion(N.Quaternion q) {
    this.q = q;
  }

  public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

  public static Quaternion AngleAxis(float angle, Vector3 axis) =>
    new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized.n, angle * Mathf.Deg2Rad));

  // Z, then X, then Y.
  public static Quaternion Euler(float x, float y, float z) =>
    AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));

  // Turns +Z to forward and +Y toward up.
  public static Quaternion LookRotation(Vector3 forward) {
    if (forward.magnitude < 1e-5f) return identity;
    N.Vector3 z = forward.normalized.n;
    N.Vector3 x = N.Vector3.Cross(N.Vector3.UnitY, z);
    x = x.Length() < 1e-5f ? N.Vector3.UnitX : N.Vector3.Normalize(x);
    N.Vector3 y = N.Vector3.Cross(z, x);
    return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(
      x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
  }

  public static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));
  public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
  public static Vector3 operator *(Quaternion a, Vector3 v) => new Vector3(N.Vector3.Transform(v.n, a.q));
}

public struct Matrix4x4 {
  internal N.Matrix4x4 m;

  public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) => new Matrix4x4 {
    m = N.Matrix4x4.CreateScale(scale.n) * N.Matrix4x4.CreateFromQuaternion(rotation.q) * N.Matrix4x4.CreateTranslation(position.n)
  };
}

public struct Color {
  public float r, g, b, a;

  public Color(float r, float g, float b, float a) {
    this.r = r;
    this.g = g;
    this.b = b;
    this.a = a;
  }

  public static Color red => new Color(1, 0, 0, 1);
  public static Color white => new Color(1, 1, 1, 1);
  public static Color black => new Color(0, 0, 0, 1);

  public static Color Lerp(Color from, Color to, float t) {
    t = Mathf.Max(0, Mathf.Min(1, t));
    return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
  }
}

public struct Rect {
  public float x, y, width, height;

  public Rect(float x, float y, float width, float height) {
    this.x = x;
    this.y = y;
    this.width = width;
    this.height = height;
  }
}

public static class Mathf {
  public const float Deg2Rad = System.MathF.PI / 180;
  public static float Min(float a, float b) => System.MathF.Min(a, b);
  public static float Max(float a, float b) => System.MathF.Max(a, b);
}

public static class Random {
  static System.Random random = new System.Random();

  public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
  public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
  public static Vector3 onUnitSphere => insideUnitSphere.normalized;

  public static Vector3 insideUnitSphere {
    get {
      while (true) {
        Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
        if (v.magnitude <= 1 && v.magnitude > 1e-3f) return v;
      }
    }
  }
}
