// Stand-in for the engine, which can't run here: plain physics with sphere colliders, and the camera's ray.
using System.Linq;

namespace UnityEngine;

/// <summary>
/// This body has no gravity of its own and moves only by its velocity; a Unity Rigidbody falls
/// under gravity by default.
/// </summary>
public class Rigidbody : Component {
  public float mass = 1;
  public Vector3 velocity;

  // A force over mass, over one physics step.
  public void AddForce(Vector3 force) => velocity = velocity + force / mass * Physics.step;

  public void AddExplosionForce(float force, Vector3 position, float radius) {
    Vector3 away = transform.position - position;
    if (away.magnitude > radius) return;
    AddForce(away.normalized * force * (1 - away.magnitude / radius));
  }
}

public class Collider : Component {
  public bool isTrigger;
  public bool enabled = true;
}

public class SphereCollider : Collider {
  public float radius = 0.5f;
}

public struct Ray {
  public Vector3 origin, direction;

  public Ray(Vector3 origin, Vector3 direction) {
    this.origin = origin;
    this.direction = direction.normalized;
  }
}

public struct RaycastHit {
  public Vector3 point;
}

public static class Physics {
  internal const float step = 0.02f;

  public static Collider[] OverlapSphere(Vector3 position, float radius) =>
    Host.Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();

  // The nearest collider that the ray meets.
  public static bool Raycast(Ray ray, out RaycastHit hit) {
    float nearest = float.MaxValue;
    foreach (SphereCollider c in Host.Colliders()) {
      Vector3 o = ray.origin - c.transform.position;
      float b = Vector3.Dot(o, ray.direction);
      float d = b * b - Vector3.Dot(o, o) + c.radius * c.radius;
      if (d < 0) continue;
      float t = -b - System.MathF.Sqrt(d);
      if (t < 0) t = -b + System.MathF.Sqrt(d);
      if (t >= 0 && t < nearest) nearest = t;
    }
    hit = new RaycastHit { point = ray.origin + ray.direction * nearest };
    return nearest < float.MaxValue;
  }
}

public class Camera : Behaviour {
  public static Camera main =>
    GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);

  // A perspective camera, 60 degrees tall, at its transform.
  public Ray ScreenPointToRay(Vector3 p) {
    // The vertical field of view is fixed at 60 degrees; Unity reads the camera's fieldOfView.
    float h = System.MathF.Tan(30 * Mathf.Deg2Rad);
    Vector3 d = new Vector3((2 * p.x / Screen.width - 1) * h * Screen.width / Screen.height, (2 * p.y / Screen.height - 1) * h, 1);
    return new Ray(transform.position, transform.rotation * d);
  }
}
