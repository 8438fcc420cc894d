/*
 * Starts the object inactive and colors its material or light from the owner's tint. Once a second
 * it shows the object only when Crew is unset or complete, fading it in from black.
 */
using UnityEngine;

public class OwnerTintScript : MonoBehaviour {
  public OwnerScript Owner;
  public CrewScript Crew;
  public float TintFactor = 1.0f;

  void Start() {
    gameObject.active = false;
    if (!Owner || !Owner.Player) return;
    // A TintFactor of 0.5 gives a color halfway between white and Tint.
    Color color = Color.Lerp(Color.white, Owner.Player.Tint, TintFactor);
    if (renderer && renderer.material) {
      renderer.material.color = color;
    } else {
      Light l = GetComponent<Light>();
      if (l) l.color = color;
    }
    InvokeRepeating("UpdateActive", 1, 1);
  }

  void UpdateActive() {
    bool lastActive = gameObject.active;
    gameObject.active = Crew == null || Crew.CrewComplete;
    if (gameObject.active && !lastActive) iTween.ColorFrom(gameObject, Color.black, 1);
  }
}
