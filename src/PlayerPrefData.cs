/*
 * Stores all saved progress in PlayerPrefs: a status per level under LevelStatus_ plus the index,
 * LastLockedLevelIndex, skip and hint counts, game version and total stars. A level's status only
 * rises. Raising a status of 1 unlocks the next level, if it is locked, and raises
 * LastLockedLevelIndex to it, and each rise to 3 or more adds stars. Missing keys read as 0, and
 * counts never go below 0.
 */
using UnityEngine;

public static class PlayerPrefData
{
    #region CONSTANT
    const string HintCount = "HintCount";
    const string SkipCount = "SkipCount";
    const string LevelStatusValue = "LevelStatus_";
    const string LastLockedLevelIndex = "LastLockedLevelIndex";
    const string GameVersionRef = "GameVersionRef";
    const string TotalStarRef = "TotalStarRef";
    #endregion

    #region GameStats
    public static int GetTotalStar()
    {
        return PlayerPrefs.GetInt(TotalStarRef, 0);
    }

    /// <summary>
    /// Adds the rise above the larger of prevStatus and Star0 (2): 3 to 5 adds 2, 1 to 4 adds 2,
    /// and statuses below Star1 (3) add nothing.
    /// </summary>
    public static void UpdateTotalStar(int prevStatus, int currentStatus)
    {
        
        if(currentStatus >= (int)LevelStatus.Star1)
        {
            var total = prevStatus >= (int)LevelStatus.Star0 ? currentStatus - prevStatus : currentStatus - (int)LevelStatus.Star0;
            total = total >= 0 ? total : 0;
            var prevTotal = GetTotalStar();
            prevTotal += total;

            PlayerPrefs.SetInt(TotalStarRef, prevTotal);
        }
    }


    #endregion

    #region LEVEL_STATUS

    public static LevelStatus GetLevelStatus(int levelIndex)
    {
        return (LevelStatus)PlayerPrefs.GetInt(LevelStatusValue + levelIndex, (int)LevelStatus.Locked);
    }
    public static void SetLevelStatus(LevelStatus currentStatus, int levelIndex)
    {
        // Stores only a higher value, so a lower status never overwrites a saved one.
        var prevStatus = (int)GetLevelStatus(levelIndex);
        if (((int)currentStatus) > prevStatus)
        {
            PlayerPrefs.SetInt(LevelStatusValue + levelIndex, (int)currentStatus);
            UpdateTotalStar(prevStatus, (int)currentStatus);
        }

        // A first win opens the level after this one; a status already saved there is kept.
        if (prevStatus == (int)LevelStatus.UnLocked && currentStatus > LevelStatus.UnLocked)
        {
            var nextIndex = levelIndex + 1;
            SetLastLockedLevelIndex(nextIndex);
            if (GetLevelStatus(nextIndex) == LevelStatus.Locked)
            {
                PlayerPrefs.SetInt(LevelStatusValue + nextIndex, (int)LevelStatus.UnLocked);
            }
        }

        // Only logs; a level with no saved status still gets the higher status stored above.
        if (prevStatus == (int)LevelStatus.Locked)
        {
            Debug.Log("Previous Status is locked .. Please Chek It. May be Bug");
        }

    }
    /// <summary>
    /// Only raises the stored index, so AppController's call with 0 never resets it.
    /// </summary>
    public static void SetLastLockedLevelIndex(int levelIndex)
    {
        var prevLevel = PlayerPrefs.GetInt(LastLockedLevelIndex, 0);

        if (levelIndex > prevLevel)
        {
            PlayerPrefs.SetInt(LastLockedLevelIndex, levelIndex);
        }

    }
    #endregion

    #region HINT_SKIP
    /// <summary>
    /// Writes back the stored count, or the default when none exists yet, so the default is applied
    /// only once.
    /// </summary>
    public static void SetDefaultSkipCount(int defaultSkipCount)
    {
        var skipCount = PlayerPrefs.GetInt(SkipCount, defaultSkipCount);
        PlayerPrefs.SetInt(SkipCount, skipCount);
    }

    public static void SetDefaultHintCount(int defaultHintCount)
    {
        var hintCount = PlayerPrefs.GetInt(HintCount, defaultHintCount);
        PlayerPrefs.SetInt(HintCount, hintCount);
    }

    public static void SetGameVersion(GameVersion gameversion)
    {
        PlayerPrefs.SetInt(GameVersionRef, (int)gameversion);
    }
    public static GameVersion GetGameVersion()
    {
        // An unset version reads as the enum's value 0.
        return (GameVersion)PlayerPrefs.GetInt(GameVersionRef, 0);
    }


    #region SKIP_COUNT
    public static int GetSkipCount()
    {
        return PlayerPrefs.GetInt(SkipCount);
    }
    
    public static void DecrementSkipCount()
    {
        var skipCount = GetSkipCount();
        // Clamped at 0, so decrementing an empty count leaves 0.
        skipCount = (skipCount - 1) < 0 ? 0 : (skipCount - 1);
        PlayerPrefs.SetInt(SkipCount, skipCount);
    }

    public static void IncrementSkipCount(int adValues)
    {
        var skipCount = GetSkipCount();
        // A negative adValues can't push the count below 0: 2 + (-5) stores 0.
        skipCount = (skipCount + adValues) > 0 ? (skipCount + adValues) : 0;
        PlayerPrefs.SetInt(SkipCount, skipCount);
    }
    #endregion

    #region HINT_COUNT
    public static int GetHintCount()
    {
        return PlayerPrefs.GetInt(HintCount);
    }
    public static void DecrementHintCount()
    {
        var hintCount = GetHintCount();
        hintCount = (hintCount - 1) < 0 ? 0 : (hintCount - 1);
        PlayerPrefs.SetInt(HintCount, hintCount);
    }

    public static void IncrementHintCount(int adValues)
    {
        var hintCount = GetHintCount();
        hintCount = (hintCount + adValues) > 0 ? (hintCount + adValues) : 0;
        PlayerPrefs.SetInt(HintCount, hintCount);
    }
    #endregion
    #endregion
}
