/*
 * Shows this object's children only while the game's state equals GameState.
 */
using UnityEngine;

public class UIGameStateScript : MonoBehaviour
{
	public GameScript Game;

	public string GameState = "PLAYING";
	
	private void Update()
	{
		gameObject.SetActiveRecursively(Game.State == GameState);
		// Reactivating itself keeps Update running so the children can reappear.
		gameObject.active = true;
	}
}
