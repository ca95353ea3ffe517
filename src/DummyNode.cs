/*
 * Shows a coloured node sprite that slides in a straight line from one point to another, and hides
 * it again.
 */
using UnityEngine;

public class DummyNode : MonoBehaviour
{
	public SpriteRenderer CurrentSprite;

	public Animation CurrentAnimation;

	public Sprite RedSprite;

	public Sprite GreenSprite;

	public Sprite BlueSprite;

	public Sprite YellowSprite;

	public Sprite PinkSprite;

	public static float AnimationTime = 0.2f;

	public void Show(Vector3 fromPos, Vector3 toPos, NodeType nodeType)
	{
		base.transform.position = fromPos;
		// A node type not listed here keeps whatever sprite was set last.
		switch (nodeType)
		{
		case NodeType.Red:
			this.CurrentSprite.sprite = this.RedSprite;
			break;
		case NodeType.Green:
			this.CurrentSprite.sprite = this.GreenSprite;
			break;
		case NodeType.Blue:
			this.CurrentSprite.sprite = this.BlueSprite;
			break;
		case NodeType.Yellow:
			this.CurrentSprite.sprite = this.YellowSprite;
			break;
		case NodeType.Pink:
			this.CurrentSprite.sprite = this.PinkSprite;
			break;
		}
		this.CurrentSprite.enabled = true;
		base.gameObject.SetActive(true);
		// Linear curves move x and y from the start value to the end value over AnimationTime
		// seconds. They are written into the existing DummyNode clip before it plays.
		AnimationCurve curveX = AnimationCurve.Linear(0f, fromPos.x, DummyNode.AnimationTime, toPos.x);
		AnimationCurve curveY = AnimationCurve.Linear(0f, fromPos.y, DummyNode.AnimationTime, toPos.y);
		AnimationClip clip = this.CurrentAnimation.GetClip("DummyNode");
		// Without that clip the node stays visible at its start position and does not move.
		if (clip != null)
		{
			clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
			clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);
			this.CurrentAnimation.Play("DummyNode");
		}
	}

	public void Hide()
	{
		this.CurrentSprite.enabled = false;
		base.gameObject.SetActive(false);
	}
}
