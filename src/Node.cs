/*
 * Represents one tile of the board grid. It places itself from level data, keeps a stack of pooled
 * sub-node markers, turns mouse drags into swipe or touch events, and sets the sprites and merge
 * masks of its four edge cells. The Initialise overloads reset the tile and fill its stack from
 * the static free pool shared by every Node. PopSubNode and PushSubNode move markers between
 * tiles, and the pool methods return them. The instance MergeNodeCells only queues cells into two
 * static lists; the static MergeNodeCells(scale, alpha) then applies values to everything queued
 * until ClearMergeList empties the lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class Node:MonoBehaviour
{
	[Range(1,10)]
	public int CurrentRowIndex;
	
	[Range(1,10)]
	public int CurrentColIndex;
	
	public NodeType CurrentNodeType;

	public SubNode SubNodeRef;	
	
	public NodeCell TopCell;
	
	public NodeCell BottomCell;
	
	public NodeCell LeftCell;
	
	public NodeCell RightCell;
	
	[Header("Common")]
	public SpriteRenderer CommonSprite;
	
	public Sprite RedSprite;
	
	public Sprite GreenSprite;
	
	public Sprite BlueSprite;
	
	public Sprite YellowSprite;
	
	public Sprite PinkSprite;
	
	public Sprite BlankSprite;
	
	public Sprite BlockSprite;
	
	/// <summary>
	/// Both events start with an empty handler, so raising them with no subscribers does not throw
	/// a null reference.
	/// </summary>
	public static event Action<int,int,InteractionType> NodeInteractionEvent = (a,b,x)=>{};
	
	public static event Action<InteractionType> NodeTouchEvent = (a)=>{};
	            	
	/// <summary>
	/// This pool is static and shared by every Node. Markers returned by any tile can be reused by
	/// any other tile.
	/// </summary>
	public static List<SubNode> SubNodeFreeList = new List<SubNode>();
	
	private List<SubNode> ActiveSubNodeList = new List<SubNode>();
	
	/// <summary>
	/// These lists are static, so calls on several nodes add to the same queue. Entries build up
	/// until ClearMergeList is called.
	/// </summary>
	private static List<NodeCell> ScaleSpriteMergeList = new List<NodeCell>();
	
	private static List<NodeCell> AlphaSpriteMergeList = new List<NodeCell>();

	/// <summary>
	/// Screen position recorded at mouse-down. OnMouseUp compares against it to measure the swipe.
	/// </summary>
	private Vector2 mouseDownPoint = Vector2.zero;
	
	/// <summary>
	/// Swipe distance threshold in screen pixels, shared by all nodes. At the default of 0, any
	/// drag with a strictly dominant axis counts as a swipe.
	/// </summary>
	private static float thresholdValue = 0f;
	
	private NodeType InitalNodeType;
	
	private bool isMouseDown;
	
	private bool isMouseDrag;
	
	/// <summary>
	/// Write-only property. Nodes read the backing field directly.
	/// </summary>
	public static float ThresholdValue 
	{
		set
		{
			thresholdValue = value;
		}
	}
	
	public void DisableTouch()
	{
		GetComponent<BoxCollider2D> ().enabled = false;
	}
	
	/// <summary>
	/// The collider is only turned on when the tile holds at least one sub-node, so empty tiles
	/// stay untouchable.
	/// </summary>
	public void EnableTouch()
	{
		if(ActiveSubNodeList.Count>0)
			GetComponent<BoxCollider2D> ().enabled = true;
	}
	
	/// <summary>
	/// The collider is turned off before the object is deactivated. Sub-nodes stay in
	/// ActiveSubNodeList and are not returned to the pool.
	/// </summary>
	public void DisableNode()
	{
		DisableTouch ();
		gameObject.SetActive (false);
	}

	/// <summary>
	/// This overload leaves the position and sub-node stack alone and sets row and column to 0. It
	/// only resets the type, the cells and the input state.
	/// </summary>
	public void Initalise(NodeType nodeType)
	{
		this.gameObject.SetActive (true);
		CurrentRowIndex = 0;
		CurrentColIndex = 0;
		CurrentNodeType = nodeType;
		InitalNodeType = nodeType;
		InitalNodeCell ();
    	DisableTouch ();
    	RefreshInteractionStatus ();
	}
	
	public void Initalise(int nodeIndex)
	{
		this.gameObject.SetActive (true);
		// Row, column, type and marker count all come from the level's entry at nodeIndex.
		var nodeData = CurrentLevel.GetNodeData (nodeIndex);
		CurrentRowIndex = nodeData.RowIndex;
		CurrentColIndex = nodeData.ColIndex;
		CurrentNodeType = nodeData.NodeType;
		InitalNodeType = nodeData.NodeType;
		transform.position = GetNodePos(CurrentRowIndex,CurrentColIndex);
		transform.localScale = new Vector3(CurrentLevel.NodeWidth, CurrentLevel.NodeHeight, 1);

		// The numeric value of the SubNodeType enum is used as the number of markers to create.
		// Each marker is laid out by its index in the stack.
		for (int i = 0; i < (int)nodeData.SubNodeType; i++) 
		{
			var subNode = GetFreeSubNode ();
			subNode.transform.parent = this.transform;
			subNode.Initalise (i);
			ActiveSubNodeList.Add (subNode);
		}
		// This runs after the markers are added, so the collider is resized and the common sprite
		// shown for the filled tile. Touch stays off until EnableTouch is called.
		InitalNodeCell ();
		DisableTouch ();
		RefreshInteractionStatus ();
	}

	/// <summary>
	/// Example: with StartPoint (-2, 3), NodeWidth and NodeHeight 1, and DeltaX and DeltaY 0.1,
	/// cell row 1, col 2 gives x = -2 + 2 + 0.2 = 0.2 and y = 3 - 1 - 0.1 = 1.9. Columns grow to
	/// the right and rows grow downward. Both values are rounded to two decimals.
	/// </summary>
	private Vector2 GetNodePos(int rowIndex, int colIndex)
	{
		var nodePos = Vector2.zero;
		nodePos.x = CurrentLevel.StartPoint.x + (colIndex*CurrentLevel.NodeWidth) + (colIndex*CurrentLevel.DeltaX);
		nodePos.y = CurrentLevel.StartPoint.y - (rowIndex*CurrentLevel.NodeHeight) - (rowIndex*CurrentLevel.DeltaY);
		nodePos.x = (float)Math.Round (nodePos.x, 2);
		nodePos.y = (float)Math.Round (nodePos.y, 2);
		return nodePos;
	}
	
	private void OnMouseDown()
	{
		isMouseDown = true;
        mouseDownPoint = Input.mousePosition;
        // Every press reports TouchesBegan, whatever the tile's contents.
        NodeTouchEvent(InteractionType.TouchesBegan);
	}
	
	/// <summary>
	/// Any drag frame sets this flag. OnMouseUp needs it before treating the release as a swipe.
	/// </summary>
	private void OnMouseDrag()
	{
		isMouseDrag = true;
	}
	
	/// <summary>
	/// Neither this method nor OnMouseDown clears isMouseDown or isMouseDrag. They stay set until
	/// RefreshInteractionStatus is called.
	/// </summary>
	private void OnMouseUp()
	{
		if(isMouseDown && isMouseDrag && ActiveSubNodeList.Count>0)
        {
            // Input.mousePosition has y growing upward, so a positive y drag is SwipeTop.
            Vector2 dragVector = (Vector2)Input.mousePosition - mouseDownPoint;
            bool isValidSwipe = false;
            // This initial value is only used if a branch below sets isValidSwipe.
            InteractionType interactionType = InteractionType.SwipeRight;

            // Example with threshold 30: drag (50, 10) has |x| > |y| and 50 > 30, so the result is
            // SwipeRight. Drag (-50, 10) gives SwipeLeft. When |x| equals |y|, neither axis block
            // runs and the release reports TouchesEnd.
            if (Math.Abs(dragVector.x) >  Math.Abs(dragVector.y) && Math.Abs(dragVector.x) > thresholdValue)
            {
                if (dragVector.x > thresholdValue)
                {
                    isValidSwipe = true;
                    interactionType = InteractionType.SwipeRight;
                }
				if (dragVector.x < -thresholdValue)
				{
					isValidSwipe = true;
                    interactionType = InteractionType.SwipeLeft;
				}
            }

			if (Math.Abs(dragVector.y) > Math.Abs(dragVector.x) && Math.Abs(dragVector.y) > thresholdValue)
            {
                if (dragVector.y > thresholdValue)
                {
                	isValidSwipe = true;
                    interactionType = InteractionType.SwipeTop;
                }
                if (dragVector.y < -thresholdValue)
                {
                	isValidSwipe = true;
                    interactionType = InteractionType.SwipeBottom;
                }
            }
            
            if (isValidSwipe)
            {
				// A valid swipe reports the tile's grid coordinates instead of TouchesEnd.
				NodeInteractionEvent(CurrentRowIndex,CurrentColIndex,interactionType);
            }
            else
            {
            	NodeTouchEvent(InteractionType.TouchesEnd);
            }            
        }
        else
        {
        	NodeTouchEvent(InteractionType.TouchesEnd);
        }
	}
	
	public Vector2 GetPosition()
	{
		return this.transform.position;
	}
	
	/// <summary>
	/// Removes the top (last) marker, deactivates it and adds it to the shared pool. It does
	/// nothing on an empty stack.
	/// </summary>
	public void PopSubNodeToFreePool()
	{
		if(ActiveSubNodeList.Count>0)
		{
			var subNode = ActiveSubNodeList [ActiveSubNodeList.Count - 1];
			ActiveSubNodeList.Remove (subNode);
			SubNodeFreeList.Add (subNode);
			subNode.gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// The loop runs before Clear because items can't be removed from a list while a foreach is
	/// going through it.
	/// </summary>
	public void PopAllSubNodeToFreePool()
	{
		foreach (var subNode in ActiveSubNodeList) 
		{
			SubNodeFreeList.Add (subNode);
			subNode.gameObject.SetActive (false);
		}
		ActiveSubNodeList.Clear ();
	}
	
	/// <summary>
	/// Takes the top marker off without deactivating or pooling it. The caller must push it onto
	/// another node or pool it. Returns null when the stack is empty.
	/// </summary>
	public SubNode PopSubNode()
	{
		if(ActiveSubNodeList.Count>0)
		{
			var subNode = ActiveSubNodeList [ActiveSubNodeList.Count - 1];
			ActiveSubNodeList.Remove (subNode);
			return subNode;
		}
		return null;
	}
	
	/// <summary>
	/// Reuses the oldest pooled marker, or creates a new one from SubNodeRef when the pool is
	/// empty. Either way the marker is activated before it is returned.
	/// </summary>
	public SubNode GetFreeSubNode()
	{
		SubNode subNode = null;
		if (SubNodeFreeList.Count == 0) 
		{
			subNode = Instantiate (SubNodeRef);
		} 
		else 
		{
			subNode = SubNodeFreeList [0];
			SubNodeFreeList.Remove (subNode);
		}
		subNode.gameObject.SetActive (true);
		return subNode;
	}
	
	/// <summary>
	/// Restores the type saved at Initialise. The cells are initialised before ChangeNode so their
	/// colours are applied to fresh cells. ActivateCommonNode then hides all four cells and shows
	/// the single common sprite.
	/// </summary>
	private void InitalNodeCell()
	{
		CurrentNodeType = InitalNodeType;
		TopCell.Initalise ();
		BottomCell.Initalise ();
		LeftCell.Initalise ();
		RightCell.Initalise ();
		ChangeNode (CurrentNodeType);
		GetComponent<BoxCollider2D> ().size = new Vector2(CurrentLevel.NodeWidth,CurrentLevel.NodeHeight);
		ActivateCommonNode ();
	}
	
	private void DisableNodeCells()
	{
		TopCell.DisableNodeCel();
		BottomCell.DisableNodeCel();
		LeftCell.DisableNodeCel();
		RightCell.DisableNodeCel();
	}
	
	public void RefreshInteractionStatus()
	{
		isMouseDown = false;
		isMouseDrag = false;
	}

	/// <summary>
	/// The marker is positioned using the count before it is added, so it takes the next free slot.
	/// Example: with 7 markers present it becomes index 7.
	/// </summary>
	public void PushSubNode(SubNode subNode)
	{
		subNode.transform.parent = transform;
		subNode.RefreshPosition (ActiveSubNodeList.Count);
		ActiveSubNodeList.Add (subNode);
	}
	
	/// <summary>
	/// Any NodeType not listed below leaves CommonSprite unchanged, though the cells are still
	/// recoloured.
	/// </summary>
	public void ChangeNode(NodeType nodeType)
	{
		CurrentNodeType = nodeType;
		TopCell.SwitchSpriteColor (CurrentNodeType);
		BottomCell.SwitchSpriteColor (CurrentNodeType);
		LeftCell.SwitchSpriteColor (CurrentNodeType);
		RightCell.SwitchSpriteColor (CurrentNodeType);
		switch (CurrentNodeType) 
		{
			case NodeType.Blue:
				CommonSprite.sprite = BlueSprite;
			break;
			case NodeType.Green:
				CommonSprite.sprite = GreenSprite;
			break;
			case NodeType.Pink:
				CommonSprite.sprite = PinkSprite;
			break;
			case NodeType.Red:
				CommonSprite.sprite = RedSprite;
			break;
			case NodeType.Yellow:
				CommonSprite.sprite = YellowSprite;
			break;
			case NodeType.Blank:
				CommonSprite.sprite = BlankSprite;
			break;
			case NodeType.Block:
				CommonSprite.sprite = BlockSprite;
			break;
		}
	}
	
	public void ActivateCommonNode()
	{
		DisableNodeCells ();
		CommonSprite.enabled = true;
	}

	public void DeActivateCommonNode()
	{
		CommonSprite.enabled = false;
	}
	
	public int GetIndicatorCount()
	{
		return ActiveSubNodeList.Count;
	}
	
	public int GetNodeIndex()
	{
		// Row-major index. Example: row 2, col 3 with ColCount 5 gives 13.
		return (CurrentRowIndex*CurrentLevel.ColCount) + CurrentColIndex;
	}
	
	public NodeType GetNodeType()
	{
		return CurrentNodeType;
	}
	
	/// <summary>
	/// For each merge direction, the cells facing that side get a partial mask and unused cells are
	/// disabled. The facing cells go into the scale list, and every masked cell goes into the alpha
	/// list. Example: for Top, both vertical cells get HalfRect, but only TopCell is scaled while
	/// both fade. A value matching no branch changes nothing.
	/// </summary>
	public void MergeNodeCells(NodeMergeType mergeType)
	{
		if (mergeType == NodeMergeType.Top) 
		{
			TopCell.ChangeMask (NodeMergeMask.HalfRect);
			BottomCell.ChangeMask (NodeMergeMask.HalfRect);
			LeftCell.DisableNodeCel ();
			RightCell.DisableNodeCel ();
			
			ScaleSpriteMergeList.Add (TopCell);
			
			AlphaSpriteMergeList.Add (TopCell);
			AlphaSpriteMergeList.Add (BottomCell);
		}
		
		if (mergeType == NodeMergeType.Bottom) 
		{
			TopCell.ChangeMask (NodeMergeMask.HalfRect);
			BottomCell.ChangeMask (NodeMergeMask.HalfRect);
			LeftCell.DisableNodeCel ();
			RightCell.DisableNodeCel ();
			
			ScaleSpriteMergeList.Add (BottomCell);
			
			AlphaSpriteMergeList.Add (TopCell);
			AlphaSpriteMergeList.Add (BottomCell);
		}
		
		if (mergeType == NodeMergeType.Left) 
		{
			LeftCell.ChangeMask (NodeMergeMask.HalfRect);
			RightCell.ChangeMask (NodeMergeMask.HalfRect);
			TopCell.DisableNodeCel ();
			BottomCell.DisableNodeCel ();
			
			ScaleSpriteMergeList.Add (LeftCell);
			
			AlphaSpriteMergeList.Add (LeftCell);
			AlphaSpriteMergeList.Add (RightCell);
		}
		
		if (mergeType == NodeMergeType.Right) 
		{
			LeftCell.ChangeMask (NodeMergeMask.HalfRect);
			RightCell.ChangeMask (NodeMergeMask.HalfRect);
			TopCell.DisableNodeCel ();
			BottomCell.DisableNodeCel ();
			
			ScaleSpriteMergeList.Add (RightCell);
			
			AlphaSpriteMergeList.Add (LeftCell);
			AlphaSpriteMergeList.Add (RightCell);
		}
		
		if (mergeType == NodeMergeType.TopBottom) 
		{
			TopCell.ChangeMask (NodeMergeMask.HalfRect);
			BottomCell.ChangeMask (NodeMergeMask.HalfRect);
			LeftCell.DisableNodeCel ();
			RightCell.DisableNodeCel ();
			
			ScaleSpriteMergeList.Add (TopCell);
			ScaleSpriteMergeList.Add (BottomCell);
			
			AlphaSpriteMergeList.Add (TopCell);
			AlphaSpriteMergeList.Add (BottomCell);
		}
		
		if (mergeType == NodeMergeType.TopLeft) 
		{
			TopCell.ChangeMask (NodeMergeMask.QuardRect1);
			LeftCell.ChangeMask (NodeMergeMask.QuardRect1);
			BottomCell.ChangeMask (NodeMergeMask.PartRect2);
			RightCell.DisableNodeCel ();
			 
			ScaleSpriteMergeList.Add (TopCell);
			ScaleSpriteMergeList.Add (LeftCell);
			
			AlphaSpriteMergeList.Add (TopCell);
			AlphaSpriteMergeList.Add (LeftCell);
			AlphaSpriteMergeList.Add (BottomCell);
		}
		
		if (mergeType == NodeMergeType.TopRight) 
		{
			TopCell.ChangeMask (NodeMergeMask.QuardRect2);
			RightCell.ChangeMask (NodeMergeMask.QuardRect1);
			BottomCell.ChangeMask (NodeMergeMask.PartRect1);
			LeftCell.DisableNodeCel ();
			
			ScaleSpriteMergeList.Add (TopCell);
			ScaleSpriteMergeList.Add (RightCell);
			
			AlphaSpriteMergeList.Add (TopCell);
			AlphaSpriteMergeList.Add (RightCell);
			AlphaSpriteMergeList.Add (BottomCell);
		}
		
		if (mergeType == NodeMergeType.BottomLeft) 
		{
			BottomCell.ChangeMask (NodeMergeMask.QuardRect1);
			LeftCell.ChangeMask (NodeMergeMask.QuardRect2);
			TopCell.ChangeMask (NodeMergeMask.PartRect2);
			RightCell.DisableNodeCel ();
			
			ScaleSpriteMergeList.Add (BottomCell);
			ScaleSpriteMergeList.Add (LeftCell);
			
			AlphaSpriteMergeList.Add (BottomCell);
			AlphaSpriteMergeList.Add (LeftCell);
			AlphaSpriteMergeList.Add (TopCell);
		}
		
		if (mergeType == NodeMergeType.BottomRight) 
		{
			BottomCell.ChangeMask (NodeMergeMask.QuardRect2);
			RightCell.ChangeMask (NodeMergeMask.QuardRect2);
			TopCell.ChangeMask (NodeMergeMask.PartRect1);
			LeftCell.DisableNodeCel ();
			
			ScaleSpriteMergeList.Add (BottomCell);
			ScaleSpriteMergeList.Add (RightCell);
			
			AlphaSpriteMergeList.Add (BottomCell);
			AlphaSpriteMergeList.Add (RightCell);
			AlphaSpriteMergeList.Add (TopCell);
		}
		
		if (mergeType == NodeMergeType.LeftRight) 
		{
			LeftCell.ChangeMask (NodeMergeMask.HalfRect);
			RightCell.ChangeMask (NodeMergeMask.HalfRect);
			TopCell.DisableNodeCel ();
			BottomCell.DisableNodeCel ();

			ScaleSpriteMergeList.Add (LeftCell);
			ScaleSpriteMergeList.Add (RightCell);
			
			AlphaSpriteMergeList.Add (LeftCell);
			AlphaSpriteMergeList.Add (RightCell);
		}
		
		if (mergeType == NodeMergeType.TopBottomLeft) 
		{
			TopCell.ChangeMask (NodeMergeMask.QuardRect1);
			BottomCell.ChangeMask (NodeMergeMask.QuardRect1);
			LeftCell.ChangeMask (NodeMergeMask.TriRect);
			RightCell.DisableNodeCel ();


			ScaleSpriteMergeList.Add (TopCell);
			ScaleSpriteMergeList.Add (BottomCell);
			ScaleSpriteMergeList.Add (LeftCell);
			
			AlphaSpriteMergeList.Add (TopCell);
			AlphaSpriteMergeList.Add (BottomCell);
			AlphaSpriteMergeList.Add (LeftCell);
		}
		
		if (mergeType == NodeMergeType.TopBottomRight) 
		{
			TopCell.ChangeMask (NodeMergeMask.QuardRect2);
			BottomCell.ChangeMask (NodeMergeMask.QuardRect2);
			RightCell.ChangeMask (NodeMergeMask.TriRect);
			LeftCell.DisableNodeCel ();

			ScaleSpriteMergeList.Add (TopCell);
			ScaleSpriteMergeList.Add (BottomCell);
			ScaleSpriteMergeList.Add (RightCell);
			
			AlphaSpriteMergeList.Add (TopCell);
			AlphaSpriteMergeList.Add (BottomCell);
			AlphaSpriteMergeList.Add (RightCell);
		}
		
		if (mergeType == NodeMergeType.TopLeftRight) 
		{
			TopCell.ChangeMask (NodeMergeMask.TriRect);
			LeftCell.ChangeMask (NodeMergeMask.QuardRect1);
			RightCell.ChangeMask (NodeMergeMask.QuardRect1);
			BottomCell.DisableNodeCel ();


			ScaleSpriteMergeList.Add (TopCell);
			ScaleSpriteMergeList.Add (LeftCell);
			ScaleSpriteMergeList.Add (RightCell);
			
			AlphaSpriteMergeList.Add (TopCell);
			AlphaSpriteMergeList.Add (LeftCell);
			AlphaSpriteMergeList.Add (RightCell);
		}
		
		if (mergeType == NodeMergeType.BottomLeftRight) 
		{
			BottomCell.ChangeMask (NodeMergeMask.TriRect);
			LeftCell.ChangeMask (NodeMergeMask.QuardRect2);
			RightCell.ChangeMask (NodeMergeMask.QuardRect2);
			TopCell.DisableNodeCel ();
	
			ScaleSpriteMergeList.Add (BottomCell);
			ScaleSpriteMergeList.Add (LeftCell);
			ScaleSpriteMergeList.Add (RightCell);
			
			AlphaSpriteMergeList.Add (BottomCell);
			AlphaSpriteMergeList.Add (LeftCell);
			AlphaSpriteMergeList.Add (RightCell);
		}
		
		// In this case all four cells get TriRect and none are disabled.
		if (mergeType == NodeMergeType.TopBottomLeftRight) 
		{
			TopCell.ChangeMask (NodeMergeMask.TriRect);
			BottomCell.ChangeMask (NodeMergeMask.TriRect);
			LeftCell.ChangeMask (NodeMergeMask.TriRect);
			RightCell.ChangeMask (NodeMergeMask.TriRect);
	
			ScaleSpriteMergeList.Add (TopCell);
			ScaleSpriteMergeList.Add (BottomCell);
			ScaleSpriteMergeList.Add (LeftCell);
			ScaleSpriteMergeList.Add (RightCell);

			AlphaSpriteMergeList.Add (TopCell);
			AlphaSpriteMergeList.Add (BottomCell);
			AlphaSpriteMergeList.Add (LeftCell);
			AlphaSpriteMergeList.Add (RightCell);
		}
	}
	
	/// <summary>
	/// Drops the pool's references only. The SubNode objects themselves are not destroyed.
	/// </summary>
	public static void ClearSubNodeList()
	{
		SubNodeFreeList.Clear ();
	}

	public static void ClearMergeList()
	{
		ScaleSpriteMergeList.Clear ();
		AlphaSpriteMergeList.Clear ();
	}
	
	/// <summary>
	/// Gives every queued scale cell the same scale and every queued alpha cell the same alpha. No
	/// interpolation happens here, so the caller supplies each step's values.
	/// </summary>
	public static void MergeNodeCells(float scaleValue,float alphaValue)
	{
		foreach (var scaleCell in ScaleSpriteMergeList) 
		{
		 	scaleCell.ChangeScale (scaleValue);
		}
		
		foreach(var alphaCell in AlphaSpriteMergeList)
		{
			alphaCell.ChangeAlpha (alphaValue);
		}
	}
}
