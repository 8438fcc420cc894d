/*
 * Keeps this object alive across scene loads, including the game's restart reload.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour {
  void Awake() {
    DontDestroyOnLoad(gameObject);
  }
}
