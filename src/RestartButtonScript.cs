/*
 * Draws a restart icon button scaled from a 1080-pixel-high layout; clicking it reloads the first
 * scene.
 */
using UnityEngine;

public class RestartButtonScript : MonoBehaviour
{
	public GUISkin Skin;

	public Rect ButtonBounds;

	public Texture Icon;

	private float nativeHeight = 1080.0f;

	private void OnGUI()
	{
		if (!Icon)
		{
			return;
		}

		GUI.skin = Skin;

		// Resize GUI to be agnostic of screen size.
		float multiplier = Screen.height / nativeHeight;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(multiplier, multiplier, 1));

		// The toggle is always passed false, so it acts as a one-click button.
		if (GUI.Toggle(ButtonBounds, false, Icon))
		{
			Application.LoadLevel(0);
		}
	}
}
