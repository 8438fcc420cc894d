/*
 * Marks a prefab as buyable, holding its price and button icon.
 */
using UnityEngine;

public class PurchaseableScript : MonoBehaviour {
  public float Cost = 100;
  public Texture Icon;
}
