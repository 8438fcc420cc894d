// Stand-in for the engine, which can't run here: the host that loads level 0 and runs its frames.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine;

public static class Time {
  public static float time { get; internal set; }
  public static float timeScale = 1;
  /// <summary>
  /// Here every frame lasts exactly Physics.step of game time, scaled by timeScale; in Unity,
  /// deltaTime is the measured time of the last frame.
  /// </summary>
  public static float deltaTime => Physics.step * timeScale;
}

/// <summary>
/// LoadLevel ignores its index here and reruns the single build action given to Host.Load; Unity
/// loads the scene with that build index.
/// </summary>
public static class Application {
  public static void Quit() => Host.quit = true;

  // Takes effect at the end of the frame.
  public static void LoadLevel(int index) => Host.load = true;
}

public static class Host {
  internal class Invocation {
    public MonoBehaviour target;
    public string method;
    public float at, rate;
  }

  internal static List<GameObject> objects = new List<GameObject>();
  internal static List<Object> doomed = new List<Object>();
  internal static List<Invocation> calls = new List<Invocation>();
  internal static bool quit, load;
  static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
  static ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
  static Action level;

  public static bool Quit => quit;

  // Starts afresh: level 0 is what build makes.
  public static void Load(Action build) {
    foreach (GameObject o in objects.ToList()) Kill(o);
    calls.Clear();
    doomed.Clear();
    touching.Clear();
    lines.Clear();
    Time.time = 0;
    Time.timeScale = 1;
    quit = load = false;
    level = build;
    level();
  }

  // A template for Instantiate to copy: it takes no part in frames.
  public static GameObject Prefab(GameObject o) {
    o.template = true;
    return o;
  }

  // One input event for a coming frame: "click X Y" from the top-left, or the name of a key.
  public static void Send(string line) => lines.Enqueue(line);

  public static void Step() {
    lines.TryDequeue(out string line);
    string[] click = (line ?? "").Split(' ');
    Input.mouseDown = click.Length == 3 && click[0] == "click";
    Input.key = line == null || Input.mouseDown ? null : line;
    if (Input.mouseDown) Input.mousePosition = new Vector3(float.Parse(click[1]), Screen.height - float.Parse(click[2]), 0);
    Time.time += Time.deltaTime;

    List<MonoBehaviour> behaviours = Behaviours().ToList();
    foreach (MonoBehaviour b in behaviours) {
      if (b.started || !Runs(b, false)) continue;
      b.started = true;
      Call(b, "Start");
    }
    if (Time.timeScale > 0) {
      // FixedUpdate runs exactly once per frame here; Unity may run it zero or several times in
      // one frame.
      foreach (MonoBehaviour b in behaviours) if (Runs(b, true)) Call(b, "FixedUpdate");
      PhysicsStep();
    }
    foreach (MonoBehaviour b in behaviours) if (Runs(b, true)) Call(b, "Update");
    if (Time.timeScale > 0) {
      foreach (Invocation c in calls.ToList()) {
        if (!c.target) calls.Remove(c);
        if (!c.target || c.at > Time.time) continue;
        if (c.rate > 0) c.at += c.rate;
        else calls.Remove(c);
        Call(c.target, c.method);
      }
    }
    foreach (MonoBehaviour b in behaviours) if (Runs(b, true)) Call(b, "OnGUI");

    foreach (Object o in doomed.ToList()) Kill(o);
    doomed.Clear();
    if (!load) return;
    load = false;
    foreach (GameObject o in objects.Where(o => !o.transform.parent && !o.kept).ToList()) Kill(o);
    level();
  }

  // Frames in real time until Application.Quit or the seconds given, each input line an event.
  public static void Run(float seconds, Action frame) {
    new Thread(() => {
      for (string l; (l = Console.ReadLine()) != null;) Send(l);
    }) { IsBackground = true }.Start();
    DateTime start = DateTime.Now;
    for (int n = 1; !quit && n * Physics.step <= seconds; n++) {
      Step();
      frame();
      TimeSpan wait = start.AddSeconds(n * Physics.step) - DateTime.Now;
      if (wait > TimeSpan.Zero) Thread.Sleep(wait);
    }
  }

  static IEnumerable<MonoBehaviour> Behaviours() =>
    objects.Where(o => o.InScene).SelectMany(o => o.components.OfType<MonoBehaviour>());

  static bool Runs(MonoBehaviour b, bool started) => b && b.enabled && b.gameObject.active && b.gameObject.InScene && b.started == started;

  // Active scene objects.
  internal static IEnumerable<GameObject> Live() => objects.Where(o => o.InScene && o.active);

  internal static IEnumerable<SphereCollider> Colliders() => Live().SelectMany(o => o.components.OfType<SphereCollider>()).Where(c => c.enabled);

  // Calls the named method, private too, where the behaviour has it.
  internal static void Call(MonoBehaviour b, string method, params object[] args) =>
    b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

  static void PhysicsStep() {
    foreach (Rigidbody r in Live().SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
      r.transform.position = r.transform.position + r.velocity * Physics.step;
    List<SphereCollider> colliders = Colliders().ToList();
    var now = new HashSet<(Collider, Collider)>();
    for (int i = 0; i < colliders.Count; i++) {
      for (int j = i + 1; j < colliders.Count; j++) {
        SphereCollider a = colliders[i], b = colliders[j];
        // Only OnTriggerEnter is sent, and neither collider needs a Rigidbody, unlike Unity, which
        // requires one for trigger messages.
        if (!a.isTrigger && !b.isTrigger) continue;
        if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
        now.Add((a, b));
        if (touching.Contains((a, b))) continue;
        foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter", b);
        foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter", a);
      }
    }
    touching = now;
  }

  static void Kill(Object o) {
    if (o is Component c) {
      c.destroyed = true;
      c.go.components.Remove(c);
      return;
    }
    var g = (GameObject)o;
    foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
    g.transform.SetParent(null);
    foreach (Component k in g.components) k.destroyed = true;
    g.destroyed = true;
    objects.Remove(g);
  }
}
