// Stand-in of the Unity engine: SceneManager; a scene is what the builder that the host registered under its name makes.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_name;
		public string name { get { return m_name; } }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { m_name = Engine.s_sceneName }; }
		// the load happens at the start of the next frame
		public static void LoadScene(string sceneName) { Engine.s_pendingScene = sceneName; }
	}
}
