/*
 * Links an object to a player. Each frame it compares Player with the last registered one; on a
 * change it unregisters from the old player and registers with the new one, tinting the renderer.
 */
using UnityEngine;

public class OwnerScript : MonoBehaviour {
  public PlayerScript Player;
  public GameObject Parent;

  private PlayerScript _player;

  void Update() {
    UpdatePlayer();
  }

  void UpdatePlayer() {
    if (Player == _player) return;
    if (_player) UnregisterWithPlayer(_player);
    _player = Player;
    if (_player) RegisterWithPlayer(_player);
  }

  void RegisterWithPlayer(PlayerScript player) {
    if (renderer && renderer.material) renderer.material.color = player.Tint;
    player.Register(gameObject);
  }

  void UnregisterWithPlayer(PlayerScript player) {
    player.Unregister(gameObject);
  }

  /// <summary>
  /// Requires Player to be set.
  /// </summary>
  public bool IsHostileTo(PlayerScript p) {
    return Player.IsHostileTo(p);
  }

  public bool IsHostileTo(GameObject o) {
    return Player.IsHostileTo(o);
  }
}
