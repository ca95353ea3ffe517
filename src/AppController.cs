/*
 * Seeds saved progress on every launch. PlayerPrefData only raises the level status and the locked
 * index, and only fills counts that are absent, so existing progress survives.
 */
using UnityEngine;

public class AppController : MonoBehaviour
{
    public CommonSettings CommonSettings;
    public LevelDataSettings LevelDataSettings;

    void Start()
    {
        PlayerPrefData.SetLevelStatus(LevelStatus.UnLocked, 0);
        PlayerPrefData.SetLastLockedLevelIndex(0);
        PlayerPrefData.SetDefaultSkipCount(LevelDataSettings.DefaultSkipValue);
        PlayerPrefData.SetDefaultHintCount(LevelDataSettings.DefaultHintValue);
    }
}
