/*
 * The rules, branches and error paths that the features rest on and their tests leave open: saved
 * progress, a level's targets and stars, the node size chosen, the end checks' order, and the
 * swipes that do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test starts from the empty PlayerPrefs file and reset engine state that GameTest sets up,
/// so saved statuses and counts from one test never reach the next.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void ALevelStatusOnlyRisesCountsItsStarsAndAFirstWinOpensTheNextLevelWithoutLoweringIt()
    {
        PlayerPrefData.SetLevelStatus(LevelStatus.Star3, 2);
        PlayerPrefData.SetLevelStatus(LevelStatus.UnLocked, 1);
        // Level 1 gets Unlocked, then Star2, then Star1. The read-back expects Star2, so a lower
        // status written later leaves the higher one in place.
        PlayerPrefData.SetLevelStatus(LevelStatus.Star2, 1);
        PlayerPrefData.SetLevelStatus(LevelStatus.Star1, 1);
        Assert.Equal(LevelStatus.Star2, PlayerPrefData.GetLevelStatus(1));
        Assert.Equal(LevelStatus.Star3, PlayerPrefData.GetLevelStatus(2));
        // Level 4 goes from Unlocked to Star1. That first win opens level 5 but leaves level 3
        // Locked, so only the next level opens.
        PlayerPrefData.SetLevelStatus(LevelStatus.UnLocked, 4);
        PlayerPrefData.SetLevelStatus(LevelStatus.Star1, 4);
        Assert.Equal(LevelStatus.UnLocked, PlayerPrefData.GetLevelStatus(5));
        Assert.Equal(LevelStatus.Locked, PlayerPrefData.GetLevelStatus(3));
        // Raising level 1 to Star3 makes the expected total seven.
        PlayerPrefData.SetLevelStatus(LevelStatus.Star3, 1);
        Assert.Equal(3 + 2 + 1 + 1, PlayerPrefData.GetTotalStar());
    }

    [Fact]
    public void DefaultCountsApplyOnceAndCountsNeverGoBelowZero()
    {
        // The second default of 5 is ignored because a default applies only once, so the count
        // stays 2.
        PlayerPrefData.SetDefaultSkipCount(2);
        PlayerPrefData.SetDefaultSkipCount(5);
        Assert.Equal(2, PlayerPrefData.GetSkipCount());
        // Three decrements from 2 stop at 0. Adding -3 afterwards also leaves 0, so a count never
        // goes negative either way.
        PlayerPrefData.DecrementSkipCount();
        PlayerPrefData.DecrementSkipCount();
        PlayerPrefData.DecrementSkipCount();
        Assert.Equal(0, PlayerPrefData.GetSkipCount());
        PlayerPrefData.IncrementSkipCount(-3);
        Assert.Equal(0, PlayerPrefData.GetSkipCount());
        PlayerPrefData.SetDefaultHintCount(1);
        // The hint count falls from 1 and stops at 0 on the second decrement. Adding 2 then gives
        // 2, not 1.
        PlayerPrefData.DecrementHintCount();
        PlayerPrefData.DecrementHintCount();
        PlayerPrefData.IncrementHintCount(2);
        Assert.Equal(2, PlayerPrefData.GetHintCount());
    }

    /// <summary>A CurrentLevel holding the shipped level data, under a camera of the default screen.</summary>
    private static CurrentLevel NewCurrentLevel()
    {
        // A camera of this size stands in for the default screen. The node-size choice in the
        // later test is measured against it.
        new GameObject("Main Camera").AddComponent<Camera>().orthographicSize = 6.4f;
        var current = new GameObject("CurrentLevel").AddComponent<CurrentLevel>();
        current.LevelDataContainer = current.gameObject.AddComponent<LevelDataContainer>();
        current.LevelDataContainer.LevelDataList = Scenes.LoadAll<LevelData>("Levels.json");
        current.NodeVarientContainer = current.gameObject.AddComponent<NodeVarientContainer>();
        current.NodeVarientContainer.NodeVarientDataList = Scenes.LoadAll<NodeVarientData>("NodeVarients.json");
        // DefaultMode is static, so it stays set for whatever the test does next.
        CurrentLevel.DefaultMode = true;
        return current;
    }

    [Fact]
    public void TargetCountAndTimeFollowTheDifficultyCappedByTheMovesOnTheBoard()
    {
        CurrentLevel current = NewCurrentLevel();
        // Entry 2 of the level list is the one changed below, matching this LevelIndex.
        CurrentLevel.LevelIndex = 2;
        // The expected times are the counts times 3, 2.5, 2, 1.75 and 1.5. For example, Medium
        // gives 6 targets and 6 × 2 = 12 seconds.
        var expected = new Dictionary<DifficultyLevel, (int, float)>
        {
            { DifficultyLevel.Trainy, (7, 21f) },
            { DifficultyLevel.Simple, (7, 17.5f) },
            { DifficultyLevel.Medium, (6, 12f) },
            { DifficultyLevel.Hard, (5, 8.75f) },
            { DifficultyLevel.Extreme, (4, 6f) },
        };
        foreach (var pair in expected)
        {
            current.LevelDataContainer.LevelDataList[2].DifficultyLevel = pair.Key;
            // Re-initialising after each difficulty change recomputes the static target count and
            // time from the edited entry.
            current.InitaliseLevel();
            Assert.Equal(pair.Value, (CurrentLevel.TargetCount, CurrentLevel.TargetTime));
        }
    }

    [Fact]
    public void StarsFollowTheMovesOrTheTimeByModeAndHintModeSavesNone()
    {
        CurrentLevel.LevelIndex = 2;
        NewCurrentLevel().InitaliseLevel();
        int index = 10;
        // Each call uses a new level index (11, 12, …). Because a saved status only rises, an
        // earlier call's stars cannot mask a later, lower result.
        LevelStatus Stars(GamePlayMode mode, int playCount, float playTime)
        {
            CurrentLevel.GamePlayMode = mode;
            CurrentLevel.PlayCount = playCount;
            CurrentLevel.PlayTime = playTime;
            CurrentLevel.LevelIndex = ++index;
            CurrentLevel.UpdateLevelStatus();
            return PlayerPrefData.GetLevelStatus(index);
        }
        Assert.Equal(new[] { LevelStatus.Star3, LevelStatus.Star2, LevelStatus.Star1 },
            new[] { Stars(GamePlayMode.Counter, 4, 0f), Stars(GamePlayMode.Default, 5, 0f), Stars(GamePlayMode.Default, 6, 0f) });
        // In Timmer mode the play count is ignored. With 9 plays and 8 seconds the result is still
        // Star3, and 10 and 11 seconds step down to Star2 and Star1.
        Assert.Equal(new[] { LevelStatus.Star3, LevelStatus.Star2, LevelStatus.Star1 },
            new[] { Stars(GamePlayMode.Timmer, 9, 8f), Stars(GamePlayMode.Timmer, 0, 10f), Stars(GamePlayMode.Timmer, 0, 11f) });
        // Automatic mode saves Star0 whatever the plays and time.
        Assert.Equal(LevelStatus.Star0, Stars(GamePlayMode.Automatic, 9, 99f));
        CurrentLevel.DifficultyLevel = DifficultyLevel.Trainy;
        // On Trainy, 9 moves in Default mode still earns Star3, where the Default runs above gave
        // fewer stars for 5 and 6 moves.
        Assert.Equal(LevelStatus.Star3, Stars(GamePlayMode.Default, 9, 0f));
    }

    [Fact]
    public void TheNodeSizeIsTheFirstThatFitsTheCameraElseTheFirst()
    {
        NodeVarientContainer container = NewCurrentLevel().NodeVarientContainer;
        Assert.Equal(NodeVarient.NodeVarient2, container.GetCurrentNodeVarientData(NodeVarient.NodeVarient1, 4, 5).NodeVarient);
        Assert.Equal(NodeVarient.NodeVarient7, container.GetCurrentNodeVarientData(NodeVarient.NodeVarient1, 8, 10).NodeVarient);
        // A 20 by 20 board fits no size, so the first entry, NodeVarient1, comes back.
        Assert.Equal(NodeVarient.NodeVarient1, container.GetCurrentNodeVarientData(NodeVarient.NodeVarient1, 20, 20).NodeVarient);
    }

    /// <summary>A one-row level of cells such as "R2" (red, two moves), "B", "_" (blank) or "X" (block).</summary>
    private static LevelData Row(NodeType target, string cells)
    {
        var level = ScriptableObject.CreateInstance<LevelData>();
        string[] row = cells.Split(' ');
        level.RowCount = 1;
        level.ColCount = row.Length;
        level.TargetType = target;
        level.DifficultyLevel = DifficultyLevel.Hard;
        level.LevelSolutionDataList = new List<LevelSolutionData>();
        // A cell takes the first NodeType, in declaration order, whose name starts with its
        // letter; "_" also matches Blank and "X" also matches Block. A digit after the letter
        // becomes the SubNodeType, so "R2" gives 2 and "R" gives 0.
        level.NodeDataList = row.Select((cell, col) => new NodeData
        {
            ColIndex = col,
            NodeType = Enum.GetValues<NodeType>().First(type => type.ToString()[0] == cell[0] || cell[0] == '_' && type == NodeType.Blank || cell[0] == 'X' && type == NodeType.Block),
            SubNodeType = (SubNodeType)(cell.Length > 1 ? cell[1] - '0' : 0)
        }).ToList();
        return level;
    }

    [Fact]
    public void TheEndChecksComeInTheirOrder()
    {
        PlayLevel(1);
        List<LevelData> levels = Find<LevelDataContainer>().LevelDataList;
        // Entries 1 to 4 are replaced in the loaded container itself. Restart therefore builds
        // these one-row boards instead of the shipped levels.
        levels[1] = Row(NodeType.Red, "R1 B");
        levels[2] = Row(NodeType.Green, "R1 B");
        levels[3] = Row(NodeType.Green, "R2 B");
        levels[4] = Row(NodeType.Green, "G Y B2 R");
        string[] expected = { "Success", "NoMoreMoves", "NoMoreTargets", "NoMovesForTargets" };
        // Pausing opens the menu that holds Restart, which every pass of the loop clicks.
        Run("click Pause", "wait 0.5");
        for (int index = 1; index <= 4; index++)
        {
            // Restart loads the level at LevelIndex, so the index is set before the click.
            CurrentLevel.LevelIndex = index;
            // On level 4 the swipe starts at column 2, the B2 cell. Every other level swipes from
            // the first cell.
            Run("click Restart", "wait 2.5", index == 4 ? "swipe 0 2 right" : "swipe 0 0 right", "wait 1.5");
            // Only a win shows as the screen name. The three failures are told apart by the reason
            // line.
            Assert.Equal(expected[index - 1], index == 1 ? Shown("screen") : Shown("reason"));
        }
    }

    [Fact]
    public void SwipesOntoABlockOrItsOwnColourOffTheGridOrTooShortDoNothing()
    {
        // The status key is written directly so that the Level6 button can be clicked.
        PlayerPrefs.SetInt("LevelStatus_5", (int)LevelStatus.UnLocked);
        PlayLevel(6);
        // This snapshot of the grid is compared after all the swipes, so any move would show up as
        // a difference.
        string[] grid = Grid();
        Run("swipe 2 3 up", "swipe 2 3 down", "swipe 0 0 left");
        GameObject node = Object.FindObjectsOfType<Node>().First(item => item.CurrentRowIndex == 0 && item.CurrentColIndex == 0).gameObject;
        // A 20-pixel drag is fed through the node's own mouse handlers and is too short to count
        // as a swipe.
        Input.mousePosition = new Vector3(100f, 100f, 0f);
        Player.Mouse(node, "OnMouseDown");
        Input.mousePosition = new Vector3(120f, 100f, 0f);
        Player.Mouse(node, "OnMouseDrag");
        Player.Mouse(node, "OnMouseUp");
        Run("wait 1.5");
        Assert.Equal(grid, Grid());
        // A play count of 0 and a still-active game confirm that no swipe counted as a move or
        // ended the level.
        Assert.Equal(0, CurrentLevel.PlayCount);
        Assert.True(GameController.IsActive);
    }
}
