/*
 * Loads a scene by name through Unity's SceneManager in one static call.
 */
using UnityEngine.SceneManagement;

/// <summary>
/// 场景加载
/// </summary>
public static class LoadSceneController
{
    public static void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }
}
