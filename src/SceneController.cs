using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a screen's scene, then each of its additive scenes.
/// </summary>
public class SceneController : Singleton<SceneController>
{
    /// <summary>
    /// The two trailing ints are passed as 0 by every caller and are not used.
    /// </summary>
    public void LoadLevel(string sceneName, LoadSceneMode mode = LoadSceneMode.Single, List<string> additiveScenes = null, int unused1 = 0, int unused2 = 0)
    {
        Debugger.Log("[SceneController] LoadLevel {0}", sceneName);
        SceneManager.LoadScene(sceneName, mode);
        if (additiveScenes != null)
        {
            foreach (string additive in additiveScenes)
            {
                SceneManager.LoadScene(additive, LoadSceneMode.Additive);
            }
        }
    }
}
