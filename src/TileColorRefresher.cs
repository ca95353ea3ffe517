/*
 * Sets this object's Image to the sprite paired with the level's target node type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TileColorRefresher : MonoBehaviour {

	public List<NodeVarientReff> TargetVarientReffList;
	
	public void Refresh()
	{
		var image = GetComponent<Image> ();
		// The whole list is scanned, so if several entries match, the last one wins. If none
		// match, the sprite is left unchanged.
		foreach (var reffData in TargetVarientReffList) 
		{
			if(reffData.NodeType == CurrentLevel.TargetType)
				image.sprite = reffData.SpriteReff;
		}
	}
}
