// Stand-in for the game engine's (Unity's) scene management: a load asks the host to build that scene
// at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string activeName = "";
        public static Scene GetActiveScene() { return new Scene { name = activeName }; }
        public static void LoadScene(string name) { Engine.RequestScene(name); }
        public static AsyncOperation LoadSceneAsync(string name)
        {
            Engine.RequestScene(name);
            return new AsyncOperation();
        }
    }
}
