/*
 * Returns the level asset at the shared current level index, which must be within LevelDataList.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDataContainer : MonoBehaviour
{
    public List<LevelData> LevelDataList;

    public LevelData GetCurrentLevelData()
    {
        return this.LevelDataList[CurrentLevel.LevelIndex];
    }
}
