/*
 * Holds global game state: pause through Time.timeScale, a credits flag that pauses while set, and
 * the win or loss outcome. The outcome is checked once a second against the local player's
 * structures and those of hostile players. After an outcome, any key reloads the first scene.
 */
using UnityEngine;

public class GameScript : MonoBehaviour {
  public static GameScript Instance;
  public PlayerScript[] Players;
  public PlayerScript Local;
  public bool Over;
  public bool Paused {
    get { return Time.timeScale == 0; }
    set { Time.timeScale = value ? 0 : 1; }
  }

  private bool _credits;
  public bool Credits {
    get { return _credits; }
    set { SetCredits(value); }
  }

  public bool Interactable {
    get { return !Over && !Paused && !_credits; }
  }

  public bool Playing {
    get { return !Over; }
  }

  public CameraFadeScript Fade;

  private string _state = "PLAYING";
  public string State {
    // Credits override the stored state without overwriting it, so closing them restores the prior
    // value.
    get { return _credits ? "CREDITS" : _state; }
    set { _state = value; }
  }

  void Start() {
    Instance = this;
    InvokeRepeating("CheckForGameOver", 1, 1);
    State = "PLAYING";
  }

  void Update() {
    if (Input.GetKeyDown(KeyCode.Escape)) {
      if (Credits) Credits = false;
      else Application.Quit();
    }
    else if (Over && Input.anyKeyDown) Restart();
  }

  void Restart() {
    Application.LoadLevel(0);
  }

  void CheckForGameOver() {
    if (Over) return;
    if (!Local) return;
    if (Local.Structures.Count == 0) Lose();
    // Lose does not return, so the hostile check below still runs in the same call.
    bool hostile = false;
    foreach (PlayerScript p in Players) {
      if (p.IsHostileTo(Local) && p.Structures.Count > 0) hostile = true;
    }
    if (!hostile) Win();
  }

  void Lose() {
    Over = true;
    State = "DEFEAT";
    if (Fade) Fade.StartFade(new Color(0.1f, 0, 0, 0.5f), 3.0f, 1000);
  }

  void Win() {
    Over = true;
    State = "VICTORY";
    if (Fade) Fade.StartFade(new Color(0, 0, 0, 0.5f), 3.0f, 1000);
  }

  void SetCredits(bool value) {
    if (_credits == value) return;
    _credits = value;
    // Showing credits pauses, and hiding them resumes at normal speed.
    Paused = value;
  }

  void CreditsPauseAttempt() {
    if (!Credits) return;
    Pause();
  }

  public void Pause() {
    Paused = true;
  }
}
