/*
 * Checks the rules the game scripts keep: what a purchase refuses, which structure is nearest, how
 * damage is limited, when shots and blasts hurt, how crews fill, and how the game ends or leaves
 * its menus.
 */
using UnityEngine;
using Xunit;

// The rules and error paths that the jobs rest on.
public class RuleTests {
  [Fact]
  public void PurchaseRefusesWhatIsTooDearOrNotForSale() {
    Host.Load(() => { });
    PlayerScript player = Scene.Player(100);
    // A cost of 200 against 100 money is refused, and so is an object with no PurchaseableScript,
    // and neither refusal spends money.
    Assert.Null(player.Purchase(Scene.Structure(200)));
    Assert.Null(player.Purchase(new GameObject()));
    Assert.Equal(100, player.Money);
  }

  [Fact]
  public void NearestIsNoneWithoutAnyAndTheEarlierOnATie() {
    Host.Load(() => { });
    PlayerScript player = Scene.Player(0);
    GameObject here = new GameObject();
    Host.Step();
    Assert.Null(player.NearestStructure(here));
    GameObject first = Scene.Make("Structure", 1, 0, 0);
    Scene.Own(first, player);
    Scene.Own(Scene.Make("Structure", -1, 0, 0), player);
    Host.Step();
    // Both structures are one unit away, at x 1 and x -1, so the tie goes to the one owned first.
    Assert.Same(first, player.NearestStructure(here));
  }

  [Fact]
  public void DamageComesOnceASourceAFrameCappedAndNotOnceDead() {
    Host.Load(() => { });
    HealthScript health = new GameObject().AddComponent<HealthScript>();
    health.CriticalDamageEffect = Scene.Prefab("Critical");
    health.DeathEffect = Scene.Prefab("Death");
    GameObject source = new GameObject();
    Host.Step();
    Assert.Equal(60, health.Damage(source, 60));
    // A second hit from the same source in the same frame deals nothing, and after a step the same
    // source can hurt again.
    Assert.Equal(0, health.Damage(source, 10));
    Host.Step();
    Assert.Equal(10, health.Damage(source, 10));
    Assert.Equal(1, Scene.Count("Critical"));
    Host.Step();
    // 60 and then 10 have already been taken, so only 30 of the 50 are dealt, which puts the cap
    // at 100.
    Assert.Equal(30, health.Damage(source, 50));
    // Once the target is dead, even a new source deals nothing, and only one death effect is made.
    Assert.Equal(0, health.Damage(new GameObject(), 5));
    Assert.Equal(1, Scene.Count("Death"));
  }

  [Fact]
  public void AProjectileHitBeforeArmingWaitsForItsLifetime() {
    Host.Load(() => { });
    HealthScript health = Scene.Target(Scene.Player(0), -3).GetComponent<HealthScript>();
    Scene.Shot(Scene.Player(0)).Lifetime = 1;
    // At 0.9 seconds the shot, made at the origin, has not yet hurt the target three units away,
    // but by 1.1 seconds the target has lost 50.
    Scene.Run(0.9f);
    Assert.Equal(100, health.Health);
    Scene.Run(0.2f);
    Assert.Equal(50, health.Health);
  }

  [Fact]
  public void ABlastSparesFriendsAndHurtsOneHostileOnce() {
    Host.Load(() => { });
    PlayerScript player = Scene.Player(0), enemy = Scene.Player(0);
    HealthScript friend = Scene.Target(player, 1).GetComponent<HealthScript>();
    HealthScript first = Scene.Target(enemy, 2).GetComponent<HealthScript>();
    HealthScript second = Scene.Target(enemy, 3).GetComponent<HealthScript>();
    Scene.Shot(player).Lifetime = 0.1f;
    Scene.Run(0.3f);
    Assert.Equal(100, friend.Health);
    // The friend at y 1 is untouched, while the two hostiles together lost 50, so only one of them
    // was hit.
    Assert.Equal(150, first.Health + second.Health);
    Assert.Equal(1, Scene.Count("Explosion"));
  }

  [Fact]
  public void AFullCrewRefusesAndARecruitedColonistStaysWithItsRecruiter() {
    Host.Load(() => { });
    PlayerScript player = Scene.Player(0);
    GameObject far = Scene.Make("Structure", 100, 0, 0), near = Scene.Make("Structure", -4, 0, 0);
    Scene.Own(far, player);
    Scene.Own(near, player);
    CrewScript crew = far.AddComponent<CrewScript>();
    near.AddComponent<CrewScript>();
    GameObject colonist = new GameObject();
    Scene.Own(colonist, player);
    colonist.AddComponent<SeekScript>();
    ColonistScript script = colonist.AddComponent<ColonistScript>();
    Host.Step();
    script.Recruit(far);
    script.Recruit(near);
    // The far crew at x 100 recruited first, so after two seconds the colonist has moved to
    // positive x and not toward the near crew at x -4.
    Scene.Run(2);
    Assert.True(colonist.transform.position.x > 0);
    Assert.True(crew.Add(new GameObject()));
    Assert.False(crew.Add(new GameObject()));
  }

  [Fact]
  public void DefeatTurnsIntoVictoryWhenNoHostileHasAStructure() {
    Host.Load(() => { });
    PlayerScript local = Scene.Player(0);
    GameScript game = new GameObject().AddComponent<GameScript>();
    game.Local = local;
    game.Players = new[] { local, Scene.Player(0) };
    Scene.Run(1.1f);
    // Neither player owns a structure, including the local one, yet after 1.1 seconds the state is
    // VICTORY.
    Assert.Equal("VICTORY", game.State);
  }

  [Fact]
  public void ARepeatedCreditsLeavesThePauseAndEscapeClosesThemWithoutQuitting() {
    Host.Load(() => { });
    GameScript game = new GameObject().AddComponent<GameScript>();
    Host.Step();
    game.Pause();
    game.Credits = false;
    // Clearing Credits while paused leaves the game paused.
    Assert.True(game.Paused);
    game.Credits = true;
    Host.Send("Escape");
    Host.Step();
    Assert.False(game.Credits);
    // Escape with the credits open closes them without quitting.
    Assert.False(Host.Quit);
  }
}
