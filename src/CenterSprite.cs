/*
 * Draws one quadrant of a grid node by enabling exactly one of four sprite masks and giving the
 * renderer and that mask a sorting order derived from the node index. Hide only deactivates the
 * object, and the next Initalise chooses the mask again.
 */
using UnityEngine;

public class CenterSprite : MonoBehaviour
{
    public SpriteRenderer CurrentRender;


    [Header("NodeColorSprite")]
    public Sprite BlankSprite;
    public Sprite RedSprite;
    public Sprite GreenSprite;
    public Sprite BlueSprite;
    public Sprite YellowSprite;
    public Sprite PinkSprite;
    public Sprite BlockSprite;

    [Header("MaskRect")]
    public SpriteMask Mask1;
    public SpriteMask Mask2;
    public SpriteMask Mask3;
    public SpriteMask Mask4;

    /// <summary>
    /// All four masks are switched off first, so a mask left on by an earlier call never stays
    /// active; quadrant must be 1 to 4, since only those values select a mask.
    /// </summary>
    public void Initalise(int nodeIndex, int quadrant)
    {
        Mask1.gameObject.SetActive(false);
        Mask2.gameObject.SetActive(false);
        Mask3.gameObject.SetActive(false);
        Mask4.gameObject.SetActive(false);

        SpriteMask selectedMask = null;
        switch (quadrant)
        {
            case 1: selectedMask = Mask1; break;
            case 2: selectedMask = Mask2; break;
            case 3: selectedMask = Mask3; break;
            case 4: selectedMask = Mask4; break;
        }

        // Node index 3 gives sorting order 12, so consecutive nodes sit four orders apart.
        var currentSortingValue = nodeIndex * 4;
        CurrentRender.sortingOrder = currentSortingValue;
        selectedMask.frontSortingOrder = currentSortingValue;
        selectedMask.gameObject.SetActive(true);
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
