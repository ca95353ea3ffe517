/*
 * Asset for one level: grid size, target colour, mode, difficulty, starting cells and solution
 * steps.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelData : ScriptableObject 
{
    /// <summary>
    /// Range only bounds the Inspector; code can still assign any int.
    /// </summary>
    [Range(1,8)]
    public int RowCount;
    [Range(1, 8)]
    public int ColCount;

    public NodeType TargetType;

    [HideInInspector]
    public NodeVarient NodeVarient;

    public GamePlayMode GamePlayMode;

    public DifficultyLevel DifficultyLevel;

    public List<NodeData> NodeDataList;
    public List<LevelSolutionData> LevelSolutionDataList;
}
