/*
 * Exposes the last started instance statically, along with its Radius setting.
 */
using UnityEngine;

public class PlanetScript : MonoBehaviour {
  static public PlanetScript instance;
  public float Radius = 50;

  GameObject _sun;

  void Start() {
    instance = this;
  }
}
