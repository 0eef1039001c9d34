// Stand-in for the Unity engine's SceneManager: LoadScene asks the player loop to destroy every
// object at the end of the frame and build the named scene with the builder the host registered.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
	}
}
