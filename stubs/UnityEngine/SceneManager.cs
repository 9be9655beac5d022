// Stand-in for the Unity engine (not the project's code): SceneManager, whose loads run the host's
// registered scene builders at the end of the frame.

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    /// <summary>The host's builder for the scene runs at the end of the frame.</summary>
    public static void LoadScene(string sceneName)
    {
        if (!Engine.s_scenes.ContainsKey(sceneName))
        {
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            return;
        }
        Engine.s_requestedScene = sceneName;
    }
}
