/*
 * Controls one drawn part of a node tile: its size, mask shape, colour sprite, stretch and
 * transparency. Initalise must run first, because it stores the base size and the axis that
 * ChangeScale later stretches. The other methods are independent setters that can be called
 * whenever the node's look changes. ChangeMask also reactivates an object that DisableNodeCel hid.
 */
using UnityEngine;

public class NodeCell : MonoBehaviour
{
    public NodeCellType CurrentCellType;
    public NodeMergeLayerIndex CurrentNodeIndexType;
    public SpriteRenderer CurrentRender;

    [Header("NodeColorSprite")]
    public Sprite BlankSprite;
    public Sprite RedSprite;
    public Sprite GreenSprite;
    public Sprite BlueSprite;
    public Sprite YellowSprite;
    public Sprite PinkSprite;
    public Sprite BlockSprite;


    [Header("Mask")]
    public SpriteMask MainSpriteMask;


    [Header("MaskRect")]
    public Sprite HalfRect;
    public Sprite QuardRect1;
    public Sprite QuardRect2;
    public Sprite TriRect;
    public Sprite PartRect1;
    public Sprite PartRect2;


    /// <summary>
    /// Base size set by Initalise; ChangeScale always starts from it, so repeated scaling never
    /// compounds.
    /// </summary>
    private Vector2 CellSize;
    private Color CellColor;
    private bool isAnimationActive;
    /// <summary>
    /// Which axis of CellSize ChangeScale overwrites, chosen in Initalise from the cell type.
    /// </summary>
    private CellScaleType CellScaleType;

    /// <summary>
    /// Left and right cells are half width and top and bottom cells half height, each recording its
    /// halved axis for later scaling; other cell types leave the size and the scale axis unchanged.
    /// </summary>
    public void Initalise()
    {
        CurrentRender.sprite = BlankSprite;
        switch (CurrentCellType)
        {
            case NodeCellType.LeftCell:
            case NodeCellType.RightCell:
                this.CellScaleType = CellScaleType.Width;
                CellSize = new Vector2(0.5f, 1f);
                CurrentRender.size = CellSize;
                break;
            case NodeCellType.TopCell:
            case NodeCellType.BottomCell:
                this.CellScaleType = CellScaleType.Heigth;
                CellSize = new Vector2(1f, 0.5f);
                CurrentRender.size = CellSize;
                break;
        }
    }

    public void DisableNodeCel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Activates the object before swapping the mask sprite; an unmatched mask value keeps the
    /// previous mask sprite.
    /// </summary>
    public void ChangeMask(NodeMergeMask currentMask)
    {

        gameObject.SetActive(true);
        switch (currentMask)
        {
            case NodeMergeMask.HalfRect:
                MainSpriteMask.sprite = HalfRect;
                break;
            case NodeMergeMask.QuardRect1:
                MainSpriteMask.sprite = QuardRect1;
                break;
            case NodeMergeMask.QuardRect2:
                MainSpriteMask.sprite = QuardRect2;
                break;
            case NodeMergeMask.TriRect:
                MainSpriteMask.sprite = TriRect;
                break;
            case NodeMergeMask.PartRect1:
                MainSpriteMask.sprite = PartRect1;
                break;
            case NodeMergeMask.PartRect2:
                MainSpriteMask.sprite = PartRect2;
                break;
        }
    }

    /// <summary>
    /// Node types without a case leave the current sprite in place.
    /// </summary>
    public void SwitchSpriteColor(NodeType ChangeNodeType)
    {
        switch (ChangeNodeType)
        {
            case NodeType.Blank:
                CurrentRender.sprite = BlankSprite;
                break;
            case NodeType.Red:
                CurrentRender.sprite = RedSprite;
                break;
            case NodeType.Green:
                CurrentRender.sprite = GreenSprite;
                break;
            case NodeType.Blue:
                CurrentRender.sprite = BlueSprite;
                break;
            case NodeType.Yellow:
                CurrentRender.sprite = YellowSprite;
                break;
            case NodeType.Pink:
                CurrentRender.sprite = PinkSprite;
                break;
            case NodeType.Block:
                CurrentRender.sprite = BlockSprite;
                break;
        }
    }

    /// <summary>
    /// For a LeftCell, ChangeScale(0.8) gives size (0.8, 1): only the halved axis is replaced and
    /// the other keeps its base value.
    /// </summary>
    public void ChangeScale(float scaleValue)
    {
        var tempSize = CellSize;
        switch (CellScaleType)
        {
            case CellScaleType.Width:
                tempSize.x = scaleValue;
                break;
            case CellScaleType.Heigth:
                tempSize.y = scaleValue;
                break;
            case CellScaleType.Both:
                tempSize.x = scaleValue;
                tempSize.y = scaleValue;
                break;
        }
        CurrentRender.size = tempSize;
    }

    /// <summary>
    /// Reads the renderer's current colour so that only alpha changes and any tint stays.
    /// </summary>
    public void ChangeAlpha(float alphaValue)
    {
        CellColor = CurrentRender.color;
        CellColor.a = alphaValue;
        CurrentRender.color = CellColor;
    }
}
