/*
 * Serializable records for level assets: one cell's grid position with its node and sub-node type,
 * and one solution step given as a cell plus an interaction.
 */
using UnityEngine;

[System.Serializable]
public class NodeData
{
    public int RowIndex;
    public int ColIndex;
    public NodeType NodeType;
    public SubNodeType SubNodeType;

    public NodeData()
    {
        this.RowIndex = 0;
        this.ColIndex = 0;
        this.NodeType = NodeType.Blank;
        this.SubNodeType = SubNodeType.Zero;
    }
}
[System.Serializable]
public class LevelSolutionData
{
    public int RowIndex;
    public int ColIndex;
    public InteractionType InteractionType;

    /// <summary>
    /// Defaults to a right swipe at row 0, column 0.
    /// </summary>
    public LevelSolutionData()
    {
        this.RowIndex = 0;
        this.ColIndex = 0;
        this.InteractionType = InteractionType.SwipeRight;
    }
}
