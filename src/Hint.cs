/*
 * Shows a coloured hint marker that glides between two points. It picks the sprite that matches
 * the node type, then rewrites the local x and y curves of the HintIndicator clip to ease between
 * the two positions over one second, and plays the clip.
 */
using UnityEngine;

public class Hint : MonoBehaviour {

    public SpriteRenderer CurrentSprite;
    public Animation CurrentAnimation;
    public Sprite RedSprite;
    public Sprite GreenSprite;
    public Sprite BlueSprite;
    public Sprite YellowSprite;
    public Sprite PinkSprite;

    public void Show(Vector3 fromPos, Vector3 toPos, NodeType nodeType)
    {
        // Node types without a case keep whatever sprite was already set.
        switch (nodeType)
        {
            case NodeType.Blue     : CurrentSprite.sprite = BlueSprite   ; break;
            case NodeType.Green    : CurrentSprite.sprite = GreenSprite  ; break;
            case NodeType.Pink     : CurrentSprite.sprite = PinkSprite   ; break;
            case NodeType.Red      : CurrentSprite.sprite = RedSprite    ; break;
            case NodeType.Yellow   : CurrentSprite.sprite = YellowSprite ; break;
       }
        CurrentSprite.enabled = true;
        gameObject.SetActive(true);

        AnimationCurve curveX = AnimationCurve.EaseInOut(0.0f, fromPos.x, 1.0f, toPos.x);
        AnimationCurve curveY = AnimationCurve.EaseInOut(0.0f, fromPos.y, 1.0f, toPos.y);
        string clipName = "HintIndicator";
        AnimationClip animationClip = CurrentAnimation.GetClip(clipName);

        // Without that clip the marker appears but does not move; z is never animated.
        if (animationClip != null)
        {
            animationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
            animationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);
            CurrentAnimation.Play(clipName);
        }
    }

    public void Hide()
    {
        CurrentSprite.enabled = false;
        gameObject.SetActive(false);
    }
}
