using UnityEngine;

/// <summary>
/// Loads assets from the Resources folder. Paths may be joined with backslashes (AudioManager
/// builds "Audios\\name"); they are turned into '/' before loading.
/// </summary>
public static class ResLoader
{
    /// <summary>
    /// The asset at that path under Resources, without extension; null when there is none.
    /// </summary>
    public static T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(path.Replace('\\', '/'));
    }
}
