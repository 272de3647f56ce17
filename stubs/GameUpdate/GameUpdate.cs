// Stand-in for the game's update module: the assembly that GameLuancher loads from
// gameupdatedll.data and whose GameUpdate component it attaches. It only says that it has started.
using UnityEngine;

public class GameUpdate : MonoBehaviour
{
    void Start()
    {
        PluginLogger.Log("GameUpdate started, versionType " + ContextManager.versionType);
    }
}
