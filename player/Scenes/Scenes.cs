// Registers the builder of each scene with the stand-in engine, so the game's own
// SceneManager.LoadScene calls move between them.
using UnityEngine;

public static class Scenes
{
	public static void Register(bool oldSolitaire = false)
	{
		Engine.RegisterScene("home", HomeScene.Build);
		Engine.RegisterScene("solitaire", () => SolitaireScene.Build(oldSolitaire));
		Engine.RegisterScene("checkers", CheckersScene.Build);
	}
}
