/*
 * Instantiates UI prefabs from Resources and keeps them across scene loads. It releases them by
 * freeing textures, disposing the UI and destroying its object.
 */
using UnityEngine;

public class UISceneManager : UnitySingleton<UISceneManager>
{
    /// <summary>
    /// 加载UI
    /// </summary>
    /// <param name="uiPath">UI预设路径</param>
    public T LoadUIPrefab<T>(string uiPath) where T : UIBase
    {
        GameObject prefab = Resources.Load(uiPath) as GameObject;
        var result = Instantiate(prefab);
        // The instance survives scene changes, so it lives until UnLoadUIPrefab or another Destroy
        // removes it.
        DontDestroyOnLoad(result);

        // Returns null when the prefab's root has no component of type T.
        var uiBase= result.GetComponent<T>();
        return uiBase;
    }

    public GameObject LoadUIPrefab(string uiPath)
    {
        GameObject prefab = Resources.Load(uiPath) as GameObject;
        var result = Instantiate(prefab);
        DontDestroyOnLoad(result);
        return result;
    }

    /// <summary>
    /// 回收UI预设
    /// </summary>
    /// <param name="ui">UI对象</param>
    public void UnLoadUIPrefab(UIBase ui)
    {
        if (ui == null)
        {
            Debugger.LogWarning("[BelvoLor] ui scene is null");
            return;
        }

        // Textures are released and the UI disposed while its GameObject still exists.
        ui.ReleaseTexture();
        ui.Dispose();
        Destroy(ui.gameObject);
    }
}
