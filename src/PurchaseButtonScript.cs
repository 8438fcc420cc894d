/*
 * Draws one purchaseable item's icon as a toggle, scaled from a 1080-pixel-high layout, dimmed to
 * quarter opacity when the player can't buy it, with its cost overlaid; clicking it makes it the
 * purchaser's selection.
 */
using UnityEngine;

public class PurchaseButtonScript : MonoBehaviour
{
	public GUISkin Skin;

	public Rect ButtonBounds;

	public PurchaseScript Purchaser;

	public PurchaseableScript Purchaseable;

	private float nativeHeight = 1080.0f;

	private void OnGUI()
	{
		if (!Purchaseable || !Purchaseable.Icon)
		{
			return;
		}

		GUI.skin = Skin;

		// Resize GUI to be agnostic of screen size.
		float multiplier = Screen.height / nativeHeight;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(multiplier, multiplier, 1));

		// The toggle shows as on only while this item is the purchaser's current selection.
		bool enabled = Purchaser.Purchaseable == Purchaseable;
		if (Purchaseable && Purchaser.Player.CanPurchase(Purchaseable.gameObject))
		{
			GUI.color = Color.white;
		}
		else
		{
			GUI.color = new Color(1, 1, 1, 0.25f);
		}

		if(GUI.Toggle(ButtonBounds, enabled, Purchaseable.Icon))
		{
			Purchaser.Purchaseable = Purchaseable;
		}

		GUI.Label(ButtonBounds, Purchaseable.Cost.ToString());
	}
}
