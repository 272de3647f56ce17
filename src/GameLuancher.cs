/*
 * Starts the game by loading a managed assembly from gameupdatedll.data and adding its GameUpdate
 * type as a component on this object. Awake calls ContextManager.InitConfig first because the
 * cache paths read here are empty until then. A copy in the persistent cache takes precedence over
 * the one packaged in StreamingAssets. Failures are only logged through PluginLogger, and nothing
 * further is started.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class GameLuancher : MonoBehaviour
{
    void Awake()
    {
        ContextManager.InitConfig();
        StartCoroutine(LoadGameUpdateDll());
    }

    IEnumerator LoadGameUpdateDll()
    {
        String dllFileName = "gameupdatedll.data";
        if (PluginLogger.IsExistFile(ContextManager.cacheRootPath + dllFileName))
        {
            String url = ContextManager.cacheRootPathWWW + dllFileName;
            PluginLogger.Log("开始加载UpdateDLL" + url);
            WWW www = new WWW(url);
            // Yielding the WWW suspends the coroutine until the read ends; error is empty on
            // success.
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                try
                {
                    PluginLogger.Log("反射获取GameUpdate");
                    Assembly assembly = Assembly.Load(www.bytes);
                    // Passing true makes GetType throw when the type is missing, so that case
                    // reaches the catch and is logged instead of passing null to AddComponent.
                    Type type = assembly.GetType("GameUpdate", true);
                    gameObject.AddComponent(type);
                    PluginLogger.Log("添加GameUpdate完成" + type);
                }
                catch (Exception ex)
                {
                    PluginLogger.LogError(ex.Message + "\n" + ex.StackTrace);
                }
            }
            else
            {
                PluginLogger.Log("游戏启动失败" + www.error);
            }
            www.Dispose();
            yield break;
        }
        else
        {
            // On Android this is a jar URL into the APK, which WWW can read.
            String url = ContextManager.GetStreamingAssetsPath() + dllFileName;
            PluginLogger.Log("开始加载UpdateDLL" + url);
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                try
                {
                    PluginLogger.Log("反射获取GameUpdate");
                    Assembly assembly = Assembly.Load(www.bytes);
                    Type type = assembly.GetType("GameUpdate", true);
                    gameObject.AddComponent(type);
                    PluginLogger.Log("添加GameUpdate完成" + type);
                }
                catch (Exception ex)
                {
                    PluginLogger.LogError(ex.Message + "\n" + ex.StackTrace);
                }
            }
            else
            {
                PluginLogger.Log("游戏启动失败" + www.error);
            }
            www.Dispose();
            yield break;
        }
    }
}
