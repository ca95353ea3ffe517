/*
 * Picks the node size variant for a grid by measuring each variant against the main camera's
 * visible area; NodeVarientReff pairs a node type with a sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class NodeVarientContainer : MonoBehaviour
{
    public List<NodeVarientData> NodeVarientDataList;

    public NodeVarientData CurrentNodeVarientData;

    public NodeVarientData GetCurrentNodeVarientData(NodeVarient varient, int rowCount, int colCount)
    {
        var height = Camera.main.orthographicSize * 2.0f;
        var width = Camera.main.orthographicSize * Camera.main.aspect * 2.0f;

        NodeVarientData selectedData = NodeVarientDataList[0];

        for (int i = 0; i < NodeVarientDataList.Count; i++)
        {
            NodeVarientData dataReff = NodeVarientDataList[i];
            // Each row costs NodeHeight plus DeltaY and the HUD reserve is added: 6 rows at 1.2
            // and 0.1 give 7.8 + 2.5 = 10.3, which fits a height of 12.8.
            float levelRowSize = rowCount * dataReff.NodeHeight + rowCount * dataReff.DeltaY;
            levelRowSize += ConstantValue.TotalReservedHud;
            float levelColSize = colCount * dataReff.NodeWidth + colCount * dataReff.DeltaX;

            // The first fitting variant is returned, and no fit returns entry 0.
            if (levelRowSize <= height && levelColSize <= width)
            {
                selectedData = dataReff;
                break;
            }
        }

        return selectedData;
    }
}

[System.Serializable]
public class NodeVarientReff
{
    public NodeType NodeType;
    public Sprite SpriteReff;
}
