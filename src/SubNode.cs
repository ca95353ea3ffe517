/*
 * Lays out a node's marker sprite in a grid inside its parent, five per row.
 */
using UnityEngine;
public class SubNode:MonoBehaviour
{
	public SpriteRenderer CurrentSprite;
	
	public void Initalise(int subNodeIndex)
	{
		transform.localPosition = GetSubNodePos(subNodeIndex);
		transform.localScale = new Vector3(0.45f,0.45f,0.45f);
	}
	
	public void RefreshPosition(int subNodeIndex)
	{
		transform.localPosition = GetSubNodePos(subNodeIndex);
	}
	
	private Vector2 GetSubNodePos(int index)
	{
		// Example: index 7 gives col 2, row 1, so x = -0.3 + 0.3 = 0 and y = 0.3 - 0.15 = 0.15.
		int colIndex = index % 5;
		int rowIndex = index / 5;
		var subNodePos = Vector2.zero;
		subNodePos.x = -0.3f + colIndex * 0.15f;
		subNodePos.y = 0.3f - rowIndex * 0.15f;
		return subNodePos;
	} 
}
