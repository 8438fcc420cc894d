// Stand-in for the engine, which can't run here: objects, components and behaviours.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
  internal bool destroyed;

  static bool Gone(Object o) => o is null || o.destroyed;
  public static implicit operator bool(Object o) => !Gone(o);
  public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
  public static bool operator !=(Object a, Object b) => !(a == b);

  /// <summary>
  /// Only a GameObject can be passed here, and a Component throws on the cast, whereas Unity clones
  /// the component's object and returns the copy's component; only public fields are copied, so
  /// private fields restart at their defaults, while Unity also copies private fields marked
  /// SerializeField.
  /// </summary>
  public static Object Instantiate(Object original) {
    var map = new Dictionary<Object, Object>();
    GameObject copy = Copy((GameObject)original, map);
    foreach (var pair in map) {
      if (pair.Key is not Component c || c is Transform) continue;
      foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
        object v = f.GetValue(c);
        if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
        if (v is Material m) v = new Material { color = m.color };
        f.SetValue(pair.Value, v);
      }
    }
    foreach (var b in map.Values.OfType<MonoBehaviour>()) if (b.gameObject.active) Host.Call(b, "Awake");
    return copy;
  }

  public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
    GameObject copy = (GameObject)Instantiate(original);
    copy.transform.position = position;
    copy.transform.rotation = rotation;
    return copy;
  }

  static GameObject Copy(GameObject o, Dictionary<Object, Object> map) {
    var copy = new GameObject { tag = o.tag, active = o.active };
    copy.transform.localPosition = o.transform.localPosition;
    copy.transform.localRotation = o.transform.localRotation;
    map[o] = copy;
    map[o.transform] = copy.transform;
    foreach (Component c in o.components.Skip(1)) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
    foreach (Transform child in o.transform.children) Copy(child.gameObject, map).transform.SetParent(copy.transform);
    return copy;
  }

  // Takes effect at the end of the frame.
  public static void Destroy(Object o) => Host.doomed.Add(o);

  public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
}

public class Component : Object {
  internal GameObject go;

  public GameObject gameObject => go;
  public Transform transform => go.transform;
  public Rigidbody rigidbody => go.rigidbody;
  public Renderer renderer => go.renderer;
  public Collider collider => go.collider;
  public AudioSource audio => go.audio;
  public T GetComponent<T>() where T : Component => go.GetComponent<T>();
}

public class Behaviour : Component {
  public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
  internal bool started;

  public void Invoke(string method, float delay) => InvokeRepeating(method, delay, 0);

  // Runs on scaled game time, also while the object is inactive, until it is destroyed.
  public void InvokeRepeating(string method, float delay, float rate) =>
    Host.calls.Add(new Host.Invocation { target = this, method = method, at = Time.time + delay, rate = rate });
}

public class GameObject : Object {
  internal List<Component> components = new List<Component>();
  internal bool template, kept;
  public string tag = "Untagged";
  public bool active = true;

  public GameObject() {
    Attach(new Transform());
    Host.objects.Add(this);
  }

  internal bool InScene => !destroyed && (transform.parent ? transform.parent.gameObject.InScene : !template);

  internal Component Attach(Component c) {
    c.go = this;
    components.Add(c);
    return c;
  }

  public Transform transform => (Transform)components[0];
  public Rigidbody rigidbody => GetComponent<Rigidbody>();
  public Renderer renderer => GetComponent<Renderer>();
  public Collider collider => GetComponent<Collider>();
  public AudioSource audio => GetComponent<AudioSource>();
  public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault(c => c);

  public T AddComponent<T>() where T : Component, new() {
    var c = (T)Attach(new T());
    // Only Awake is called here; Unity also calls OnEnable on an added behaviour that is enabled.
    if (c is MonoBehaviour b && active) Host.Call(b, "Awake");
    return c;
  }

  public void SetActiveRecursively(bool state) {
    active = state;
    foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
  }

  /// <summary>
  /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
  /// </summary>
  public static GameObject[] FindGameObjectsWithTag(string tag) =>
    Host.Live().Where(o => o.tag == tag).ToArray();
}

public class Transform : Component {
  Transform _parent;
  internal List<Transform> children = new List<Transform>();
  public Vector3 localPosition;
  public Quaternion localRotation = Quaternion.identity;

  public Transform parent {
    get { return _parent; }
    set {
      Vector3 p = position;
      Quaternion r = rotation;
      SetParent(value);
      position = p;
      rotation = r;
    }
  }

  internal void SetParent(Transform value) {
    _parent?.children.Remove(this);
    _parent = value;
    value?.children.Add(this);
  }

  public Vector3 position {
    get { return _parent ? _parent.position + _parent.rotation * localPosition : localPosition; }
    set { localPosition = _parent ? Quaternion.Inverse(_parent.rotation) * (value - _parent.position) : value; }
  }

  public Quaternion rotation {
    get { return _parent ? _parent.rotation * localRotation : localRotation; }
    set { localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value; }
  }

  public void LookAt(Vector3 target) => rotation = Quaternion.LookRotation(target - position);

  public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

  public void RotateAround(Vector3 point, Vector3 axis, float angle) {
    Quaternion q = Quaternion.AngleAxis(angle, axis);
    position = point + q * (position - point);
    rotation = q * rotation;
  }
}
