/*
 * While credits are showing, any held key turns them off, which also unpauses.
 */
using UnityEngine;

public class ExitCreditsScript : MonoBehaviour {
  public GameScript Game;

  void Start() {
  }

  void Update() {
    if (Game.State != "CREDITS") return;
    if (!Input.anyKey) return;
    Game.Credits = false;
  }
}
