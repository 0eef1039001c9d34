/*
 * Fades the blackout sprite out when the home screen starts, then fades it back in on a game
 * request and loads the chosen scene once that fade completes.
 */
using UnityEngine;

public class GSF_Home : MonoBehaviour {

    public tk2dSprite blackoutSprite;

    bool loadRequested;
    // Use this for initialization
    void Start ()
    {
        AnimationsLibrary.ins.fadeOut(blackoutSprite, 1f, false, AnimationsLibrary.ins.linear, null);
    }

    public void loadGame(int _game)
    {
        // Refuses repeated requests so a second tap cannot start another fade and load.
        if (loadRequested) return;
        loadRequested = true;
        string gameName = "checkers"; //default to checkers
        if (_game == 1) gameName = "solitaire";

        AnimationsLibrary.ins.fadeIn(blackoutSprite,
            1f, AnimationsLibrary.ins.easeIn, () =>
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(gameName);
            });
    }
}
