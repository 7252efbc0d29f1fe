// Stand-in for UnityEngine.SceneManagement: LoadScene finishes at the end of the frame, when every
// object not given to DontDestroyOnLoad is destroyed and the scene registered under that name in
// Engine.scenes is built.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
