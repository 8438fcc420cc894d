using UnityEngine;

public class PurchaseScript : MonoBehaviour {
  public PlayerScript Player;
  public PurchaseableScript Purchaseable;

  void Update() {
    // A left click on a collider buys the current pick and places it where the click hit.
    if (!Input.GetMouseButtonDown(0) || !Purchaseable) return;
    if (!GameScript.Instance.Interactable) return;
    RaycastHit hit;
    if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) return;
    GameObject instance = Player.Purchase(Purchaseable.gameObject);
    if (!instance) return;
    instance.transform.parent = Player.transform;
    instance.transform.position = hit.point;
  }
}
