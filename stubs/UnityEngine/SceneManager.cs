// A plain stand-in for the Unity engine's scene manager: the load takes effect at the end of the
// frame, in game/Program.cs.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene to set up at the end of this frame.
        public static string next;

        public static void LoadScene(string sceneName)
        {
            next = sceneName;
        }
    }
}
