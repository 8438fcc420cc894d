using UnityEngine;
using Xunit;

// One test for each job of the game, its scripts joined as the level joins them.
public class JobTests {
  [Fact]
  public void BuyingTakesTheCostAndRegistersTheCopy() {
    // An empty build action leaves only what the test itself makes.
    Host.Load(() => { });
    PlayerScript player = Scene.Player(500);
    GameObject prefab = Scene.Structure(200);
    Host.Step();
    GameObject bought = (GameObject)player.Purchase(prefab);
    Assert.Equal(300, player.Money);
    // The lists are read after one more Step, which runs Start on the copy's behaviours.
    Host.Step();
    Assert.Equal(new[] { bought }, player.Structures);
    Assert.Equal(new[] { bought }, player.Owned);
  }

  [Fact]
  public void AIBuysAndPlacesUnderItselfAwayFromItsStructure() {
    Host.Load(() => { });
    PlayerScript ai = Scene.Player(500);
    GameObject home = Scene.Make("Structure", 0, 50, 0);
    Scene.Own(home, ai);
    AIPlayerScript script = ai.gameObject.AddComponent<AIPlayerScript>();
    script.PurchaseTypes = new[] { Scene.Structure(200) };
    // Equal minimum and maximum think times give a single delay of one second, which the 1.1 s run
    // passes.
    script.ThinkMinTime = script.ThinkMaxTime = 1;
    Scene.Run(1.1f);
    Assert.Equal(300, ai.Money);
    Transform built = ai.Structures[1].transform;
    Assert.Same(ai.transform, built.parent);
    Assert.InRange(Vector3.Distance(built.position / 1.5f, home.transform.position), 4.99f, 20.01f);
  }

  [Fact]
  public void AButtonClickPicksAndAPlanetClickBuysThere() {
    Host.Load(() => { });
    PlayerScript player = Scene.Player(500);
    GameScript game = new GameObject().AddComponent<GameScript>();
    game.Local = player;
    game.Players = new[] { player };
    new GameObject().AddComponent<SphereCollider>().radius = 50;
    Scene.Make("MainCamera", 0, 0, -150).AddComponent<Camera>();
    PurchaseScript purchaser = player.gameObject.AddComponent<PurchaseScript>();
    purchaser.Player = player;
    PurchaseButtonScript button = new GameObject().AddComponent<PurchaseButtonScript>();
    button.Purchaser = purchaser;
    button.Purchaseable = Scene.Structure(300).GetComponent<PurchaseableScript>();
    button.Purchaseable.Icon = new Texture();
    button.ButtonBounds = new Rect(20, 20, 100, 100);
    // Host turns the top-left point 70, 70 into mousePosition (70, 1010), and GUI.Toggle turns it
    // back, landing inside the 20 to 120 bounds.
    Host.Send("click 70 70");
    Host.Step();
    Assert.Same(button.Purchaseable, purchaser.Purchaseable);
    Assert.Equal(1, GUI.color.a);
    // The screen centre maps to the camera's straight-ahead ray: from (0, 0, -150) along +Z, it
    // enters the radius-50 sphere after 100 units, at the (0, 0, -50) checked below.
    Host.Send("click 960 540");
    Scene.Run(0.04f);
    Assert.Equal(200, player.Money);
    Assert.Equal(0.25f, GUI.color.a);
    Transform bought = player.Structures[0].transform;
    Assert.Same(player.transform, bought.parent);
    Assert.InRange(Vector3.Distance(bought.position, new Vector3(0, 0, -50)), 0, 0.01f);
  }

  [Fact]
  public void AColonistGathersDepositsAndEmptiesAResource() {
    Host.Load(() => { });
    PlayerScript player = Scene.Player(0);
    GameObject colony = Scene.Make("Structure", 0, 0, 0);
    HealthScript resource = Scene.Make("Resource", 6, 0, 0).AddComponent<HealthScript>();
    resource.Health = 30;
    resource.Bounty = 5;
    GameObject colonist = Scene.Make("Untagged", 0, 0, 0);
    Scene.Own(colonist, player).Parent = colony;
    colonist.AddComponent<ColonistScript>().MaxResources = 20;
    colonist.AddComponent<SeekScript>();
    // The player starts with no money, so the final 25 is all the colonist delivered, and the
    // emptied resource must be gone.
    Scene.Run(15);
    Assert.Equal(25, player.Money);
    Assert.False(resource);
  }

  [Fact]
  public void AStructureIsCrewedByItsOwnersColonistThenShowsItsTint() {
    Host.Load(() => { });
    PlayerScript player = Scene.Player(500);
    player.Tint = new Color(0, 1, 0, 1);
    GameObject prefab = Scene.Structure(100);
    CrewScript crew = prefab.AddComponent<CrewScript>();
    crew.CrewCompleteEffect = Scene.Prefab("Complete");
    GameObject light = new GameObject { tag = "Tint" };
    light.transform.parent = prefab.transform;
    light.AddComponent<Light>();
    OwnerTintScript tint = light.AddComponent<OwnerTintScript>();
    tint.Owner = prefab.GetComponent<OwnerScript>();
    tint.Crew = crew;
    GameObject colonist = Scene.Make("Untagged", 5, 0, 0);
    Scene.Own(colonist, player);
    colonist.AddComponent<ColonistScript>();
    colonist.AddComponent<SeekScript>();
    // This Step gives the colonist its Start before the purchase.
    Host.Step();
    player.Purchase(prefab);
    Scene.Run(1);
    // The prefab's own light is outside the scene as part of a template, so this count can only
    // meet the bought copy's Tint.
    Assert.Equal(0, Scene.Count("Tint"));
    Scene.Run(6);
    Assert.False(colonist);
    Assert.Equal(1, Scene.Count("Complete"));
    Assert.Equal(player.Tint, GameObject.FindGameObjectsWithTag("Tint")[0].GetComponent<Light>().color);
  }

  [Fact]
  public void AnArmedProjectileBlastsAHostileAndItsKillPaysTheBounty() {
    Host.Load(() => { });
    PlayerScript player = Scene.Player(0);
    GameObject target = Scene.Target(Scene.Player(0), -20);
    HealthScript health = target.GetComponent<HealthScript>();
    health.Health = 60;
    health.Bounty = 7;
    health.CriticalDamageEffect = Scene.Prefab("Critical");
    health.DeathEffect = Scene.Prefab("Death");
    ProjectileScript shot = Scene.Shot(player);
    shot.Target = target;
    Scene.Run(1.5f);
    Assert.Equal(10, health.Health);
    Assert.Equal(1, Scene.Count("Explosion"));
    Assert.True(target.rigidbody.velocity.y < 0);
    Assert.Same(target.transform, GameObject.FindGameObjectsWithTag("Critical")[0].transform.parent);
    GameObject killer = new GameObject();
    Scene.Own(killer, player);
    // Ten more damage takes health from 10 to 0, and the bounty of 7 reaches the killer's owner
    // within Damage itself, while the Death effect is counted only after a Step.
    health.Damage(killer, 10);
    Assert.Equal(7, player.Money);
    Host.Step();
    Assert.Equal(1, Scene.Count("Death"));
  }

  [Fact]
  public void OwnershipRegistersTintsMovesAndSetsHostility() {
    Host.Load(() => { });
    PlayerScript first = Scene.Player(0), second = Scene.Player(0);
    second.Tint = new Color(0, 0, 1, 1);
    GameObject o = new GameObject { tag = "Structure" };
    o.AddComponent<Renderer>().material = new Material();
    OwnerScript owner = Scene.Own(o, first);
    Host.Step();
    Assert.Equal(new[] { o }, first.Structures);
    owner.Player = second;
    Host.Step();
    Assert.Empty(first.Structures);
    Assert.Equal(new[] { o }, second.Owned);
    Assert.Equal(second.Tint, o.renderer.material.color);
    Assert.True(owner.IsHostileTo(first));
    Assert.False(owner.IsHostileTo(second));
    // A null player counts as hostile; an object with no OwnerScript does not.
    Assert.True(first.IsHostileTo((PlayerScript)null));
    Assert.False(first.IsHostileTo(new GameObject()));
  }

  [Fact]
  public void DefeatShowsItsUIAndAKeyOrTheButtonRestartsKeepingTheMusic() {
    GameObject music = null;
    // The build action runs again on each reload, so, as in Program.Level, music is made only when
    // none survived.
    Host.Load(() => {
      if (!music) {
        music = new GameObject();
        music.AddComponent<MusicScript>();
      }
      PlayerScript local = Scene.Player(0), enemy = Scene.Player(0);
      Scene.Own(new GameObject { tag = "Structure" }, enemy);
      GameScript game = new GameObject().AddComponent<GameScript>();
      game.Local = local;
      game.Players = new[] { local, enemy };
      game.Fade = game.gameObject.AddComponent<CameraFadeScript>();
      // Each UI group's child is tagged with its state's name, so Scene.Count shows which group is
      // displayed.
      foreach (string state in new[] { "PLAYING", "DEFEAT" }) {
        UIGameStateScript ui = new GameObject().AddComponent<UIGameStateScript>();
        ui.Game = game;
        ui.GameState = state;
        GameObject shown = new GameObject { tag = state };
        shown.transform.parent = ui.transform;
        RestartButtonScript restart = shown.AddComponent<RestartButtonScript>();
        restart.Icon = new Texture();
        restart.ButtonBounds = new Rect(0, 0, 100, 100);
      }
    });
    // kept must still be alive after the reload, and the reload spares only root objects flagged
    // by DontDestroyOnLoad.
    GameObject kept = music;
    Scene.Run(1.5f);
    GameScript lost = GameScript.Instance;
    Assert.Equal("DEFEAT", lost.State);
    Assert.Equal(0, Scene.Count("PLAYING"));
    Assert.Equal(1, Scene.Count("DEFEAT"));
    Assert.InRange(GUI.color.a, 0.01f, 0.49f);
    // Any line that is not a click counts as a key; LoadLevel takes effect at the end of a frame,
    // so two frames cover the reload.
    Host.Send("Space");
    Scene.Run(0.04f);
    Assert.Equal("PLAYING", GameScript.Instance.State);
    Assert.NotSame(lost, GameScript.Instance);
    Assert.True(kept);
    Scene.Run(1.5f);
    lost = GameScript.Instance;
    // The point 50, 50 lies inside the restart button's 0 to 100 bounds.
    Host.Send("click 50 50");
    Scene.Run(0.04f);
    Assert.NotSame(lost, GameScript.Instance);
  }

  [Fact]
  public void CreditsPauseUntilAKeyAndEscapeOtherwiseQuits() {
    Host.Load(() => { });
    GameScript game = new GameObject().AddComponent<GameScript>();
    new GameObject().AddComponent<ExitCreditsScript>().Game = game;
    Host.Step();
    game.Credits = true;
    float time = Time.time;
    Scene.Run(1);
    Assert.Equal("CREDITS", game.State);
    // Time.time stays put because each Step adds a deltaTime of zero, which happens only with a
    // timeScale of 0.
    Assert.Equal(time, Time.time);
    Host.Send("Space");
    Host.Step();
    Assert.False(game.Credits);
    Assert.False(game.Paused);
    Host.Send("Escape");
    Host.Step();
    Assert.True(Host.Quit);
  }

  [Fact]
  public void BodiesFallDriftOrbitAndStandUpOnThePlanet() {
    Host.Load(() => { });
    GameObject body = Scene.Make("Untagged", 0, 10, 0);
    body.AddComponent<Rigidbody>();
    body.AddComponent<GravityScript>();
    GameObject drift = new GameObject();
    drift.AddComponent<Rigidbody>();
    drift.AddComponent<BrownianMotionScript>();
    GameObject moon = Scene.Make("Untagged", 10, 0, 0);
    // At 90 degrees a second, one second is a quarter turn, from (10, 0, 0) to (0, 0, -10).
    moon.AddComponent<OrbitOriginScript>().AngularSpeed = 90;
    GameObject rock = Scene.Make("Untagged", 0, 0, -10);
    rock.AddComponent<PlanetOrientScript>();
    Scene.Run(1);
    Assert.InRange(body.transform.position.y, 4, 6);
    Assert.NotEqual(0, drift.rigidbody.velocity.magnitude);
    Assert.InRange(Vector3.Distance(moon.transform.position, new Vector3(0, 0, -10)), 0, 0.01f);
    // The rock at (0, 0, -10) is turned so its up points away from the origin, along (0, 0, -1).
    Assert.InRange(Vector3.Distance(rock.transform.rotation * Vector3.up, new Vector3(0, 0, -1)), 0, 0.01f);
  }

  [Fact]
  public void EffectsGoOnceDoneAndFadeToBlack() {
    Host.Load(() => { });
    GameObject effect = new GameObject();
    effect.AddComponent<AudioSource>().length = 0.5f;
    effect.AddComponent<ParticleSystem>().duration = 1;
    effect.AddComponent<EffectCleanupScript>();
    GameObject faded = new GameObject();
    faded.AddComponent<Renderer>().material = new Material();
    faded.AddComponent<FadeOutScript>().Duration = 1;
    Scene.Run(0.5f);
    // The particle system lasts 1 s, so at 0.5 s the effect must still exist.
    Assert.True(effect);
    // Halfway through the 1 s fade from white, red is near 0.5.
    Assert.InRange(faded.renderer.material.color.r, 0.45f, 0.55f);
    Scene.Run(0.6f);
    Assert.False(effect);
    Assert.Equal(Color.black, faded.renderer.material.color);
  }
}
