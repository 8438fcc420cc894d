/*
 * Builds small game setups in code, such as tagged objects at set positions, players with money,
 * owned objects, prefabs, shots and damageable targets, and advances time in fixed steps.
 */
using UnityEngine;
using Xunit;

// The stand-in's frames are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Small levels of the game's scripts, run on the stand-in's frames.
static class Scene {
  public static void Run(float seconds) {
    // Each step counts as 0.02 seconds, so Run(2) takes about 100 steps, and float rounding
    // decides the last one.
    for (int i = 0; i < seconds / 0.02f; i++) Host.Step();
  }

  public static GameObject Make(string tag, float x, float y, float z) {
    GameObject o = new GameObject { tag = tag };
    o.transform.position = new Vector3(x, y, z);
    return o;
  }

  public static PlayerScript Player(float money) {
    PlayerScript player = new GameObject().AddComponent<PlayerScript>();
    player.Money = money;
    return player;
  }

  public static OwnerScript Own(GameObject o, PlayerScript player) {
    OwnerScript owner = o.AddComponent<OwnerScript>();
    owner.Player = player;
    return owner;
  }

  /// <summary>
  /// Count looks objects up by the tag given here.
  /// </summary>
  public static GameObject Prefab(string tag) => Host.Prefab(new GameObject { tag = tag });

  public static GameObject Structure(float cost) {
    GameObject prefab = Prefab("Structure");
    prefab.AddComponent<PurchaseableScript>().Cost = cost;
    // This OwnerScript is given no Player.
    prefab.AddComponent<OwnerScript>();
    return prefab;
  }

  public static ProjectileScript Shot(PlayerScript owner) {
    GameObject o = new GameObject();
    Own(o, owner);
    // The shot's collider is a trigger, but a target's is not.
    o.AddComponent<SphereCollider>().isTrigger = true;
    o.AddComponent<Rigidbody>();
    ProjectileScript shot = o.AddComponent<ProjectileScript>();
    shot.ExplosionType = Prefab("Explosion");
    shot.Jitter = 0;
    return shot;
  }

  public static GameObject Target(PlayerScript owner, float y) {
    // Targets sit on the y axis at x 0, so y alone sets how far they are from a shot at the
    // origin.
    GameObject o = Make("Untagged", 0, y, 0);
    Own(o, owner);
    o.AddComponent<SphereCollider>();
    o.AddComponent<Rigidbody>();
    o.AddComponent<HealthScript>();
    return o;
  }

  public static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
}
