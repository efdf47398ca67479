using UnityEngine;

/// <summary>
/// The start object of the scene: creates the game manager from its prefab and starts the game.
/// </summary>
public class RENVEVIAScene : MonoBehaviour {

	#region Methods
	private void Start() {
		GameManager gameManager = Instantiate(Resources.Load<GameManager>("Prefabs/Managers/GameManager"));
		gameManager.name = "GameManager";
		gameManager.Initialize();
		gameManager.StartGame();
	}
	#endregion
}
