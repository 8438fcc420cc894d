// The start: builds the game's level 0 in code and runs it on the engine stand-in, in real time.
using UnityEngine;

public static class Program {
  static GameObject music;

  public static void Main(string[] args) {
    // Load calls Level now and stores it, so a later Application.LoadLevel rebuilds the scene by
    // calling Level again.
    Host.Load(Level);
    int printed = 0;
    // The optional first argument sets how many seconds' worth of 0.02 s frames Run makes, 600 by
    // default.
    Host.Run(args.Length > 0 ? float.Parse(args[0]) : 600, () => {
      // printed counts the lines written, so one line goes out as Time.time passes each whole
      // second; while timeScale is 0, game time stands still and nothing prints.
      if (Time.time < printed + 1) return;
      printed++;
      string line = Time.time.ToString("0") + "s " + GameScript.Instance.State;
      foreach (PlayerScript p in GameScript.Instance.Players) {
        line += " | " + p.Name + ": money " + p.Money + ", structures " + p.Structures.Count + ", colonists " + p.Colonists.Count;
      }
      System.Console.WriteLine(line);
    });
  }

  static void Level() {
    PlanetScript planet = new GameObject().AddComponent<PlanetScript>();
    // Physics.Raycast only sees SphereColliders, so this planet-sized sphere is what clicks hit.
    planet.gameObject.AddComponent<SphereCollider>().radius = planet.Radius;
    // Camera.main finds the camera by this tag.
    GameObject view = new GameObject { tag = "MainCamera" };
    view.AddComponent<Camera>();
    view.transform.position = new Vector3(0, 0, -150);
    view.transform.LookAt(Vector3.zero);
    // Level reruns on each reload, so the static music object is made only when none survived the
    // reload.
    if (!music) {
      music = new GameObject();
      music.AddComponent<MusicScript>();
    }

    // As a Prefab, the structure and its children stay out of frames until Instantiate copies
    // them.
    GameObject structure = Host.Prefab(new GameObject { tag = "Structure" });
    PurchaseableScript purchaseable = structure.AddComponent<PurchaseableScript>();
    purchaseable.Cost = 300;
    purchaseable.Icon = new Texture();
    structure.AddComponent<HealthScript>();
    OwnerTintScript tint = new GameObject().AddComponent<OwnerTintScript>();
    tint.transform.parent = structure.transform;
    tint.gameObject.AddComponent<Light>();
    // Instantiate rewires these references to the copy's own OwnerScript and CrewScript, so each
    // bought structure's light follows its own owner and crew.
    tint.Owner = structure.AddComponent<OwnerScript>();
    tint.Crew = structure.AddComponent<CrewScript>();

    GameScript game = new GameObject().AddComponent<GameScript>();
    game.Fade = game.gameObject.AddComponent<CameraFadeScript>();
    game.Local = Player("You", new Vector3(0, planet.Radius, 0));
    PurchaseScript purchaser = game.Local.gameObject.AddComponent<PurchaseScript>();
    purchaser.Player = game.Local;
    PlayerScript ai = Player("AI", new Vector3(0, -planet.Radius, 0));
    ai.gameObject.AddComponent<AIPlayerScript>().PurchaseTypes = new GameObject[] { structure };
    game.Players = new PlayerScript[] { game.Local, ai };

    PurchaseButtonScript button = Child(Hud(game, "PLAYING")).AddComponent<PurchaseButtonScript>();
    button.Purchaser = purchaser;
    button.Purchaseable = purchaseable;
    // Bounds count from the top-left, so this button spans 20 to 120 on both axes.
    button.ButtonBounds = new Rect(20, 20, 100, 100);
    foreach (string state in new string[] { "DEFEAT", "VICTORY" }) {
      RestartButtonScript restart = Child(Hud(game, state)).AddComponent<RestartButtonScript>();
      restart.Icon = new Texture();
      // On the 1920 by 1080 screen this rect is centred at 960, 540.
      restart.ButtonBounds = new Rect(910, 490, 100, 100);
    }
  }

  // A player with a colony on the planet's surface, two colonists beside it and resources nearby.
  static PlayerScript Player(string name, Vector3 position) {
    PlayerScript player = new GameObject().AddComponent<PlayerScript>();
    player.Name = name;
    GameObject colony = new GameObject { tag = "Structure" };
    colony.transform.position = position;
    colony.AddComponent<OwnerScript>().Player = player;
    colony.AddComponent<HealthScript>();
    for (int i = -1; i <= 1; i++) {
      GameObject resource = new GameObject { tag = "Resource" };
      // Rescaling to the length of position keeps each resource on the colony's sphere: from (0,
      // 50, 0), i = 1 gives (10, 50, 10), which is scaled back to length 50.
      resource.transform.position = (position + new Vector3(i * 10, 0, 10)).normalized * position.magnitude;
      resource.AddComponent<HealthScript>();
      // The middle pass adds only a resource, giving three resources but two colonists, at x
      // offsets -2 and 2.
      if (i == 0) continue;
      GameObject colonist = new GameObject();
      colonist.transform.position = position + new Vector3(i * 2, 0, 0);
      OwnerScript owner = colonist.AddComponent<OwnerScript>();
      owner.Player = player;
      owner.Parent = colony;
      colonist.AddComponent<ColonistScript>();
      colonist.AddComponent<SeekScript>();
    }
    return player;
  }

  static GameObject Hud(GameScript game, string state) {
    UIGameStateScript group = new GameObject().AddComponent<UIGameStateScript>();
    group.Game = game;
    group.GameState = state;
    return group.gameObject;
  }

  static GameObject Child(GameObject parent) {
    GameObject child = new GameObject();
    child.transform.parent = parent.transform;
    return child;
  }
}
