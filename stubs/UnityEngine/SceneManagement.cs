// Stand-in for UnityEngine.SceneManagement: loads a scene registered with Engine.RegisterScene on the next frame.
namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single }

	public static class SceneManager {
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Engine.RequestLoad(sceneName, true); }
	}
}
