/*
 * Runs a grid puzzle on a row-major board of pooled Node objects sized from CurrentLevel, driven
 * by the static Node touch and swipe events. A valid swipe either slides the swiped node into a
 * blank neighbour or flood-fills the neighbour's same-type region and recolours it to the swiped
 * node's type. Each move turns input off, runs a coroutine animation, then
 * NodeChainReactionComplete tests the end conditions in a fixed order and either raises
 * LevelCompleteEvent or turns input back on. ActiveNodeList, MergedNodeList, FirstNode and
 * SecondNodeType are shared between the listener, the flood fill and the merge coroutine, so
 * InitsaliseGame must build the board before any lookup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameController : MonoBehaviour
{
	//------------------------------------------------------------------------------------------------------------
	// PUBLIC STATIC VARIABLES.
	//------------------------------------------------------------------------------------------------------------

	public static bool IsActive = false;
		


	//------------------------------------------------------------------------------------------------------------
	// PUBLIC VARIABLES
	//------------------------------------------------------------------------------------------------------------	

	[Header("Node")]

	public Node NodeRef;

	/// <summary>
	/// Shown travelling between two cell positions during a slide into a blank cell, and scaled to
	/// the cell size on every InitsaliseGame.
	/// </summary>
	public DummyNode DummyNodeRef;

	/// <summary>
	/// In Automatic mode it points from the current solution step's cell to its neighbour.
	/// </summary>
	public Hint Hint;

	[Header("Animators")]

	public Animator NodeAnimator;

	public Animator SubNodeAnimator;

	[Header("Header")]

	public Transform ActiveNodeHeader;

	public Transform DeActiveNodeHeader;

	public Transform DeActiveSubNodeHeader;

	[Header("Others")]

	public Animator CurrentAnimator;

	/// <summary>
	/// Update reads this and NodeAlpha every frame while NodeScaling is true and passes them to
	/// Node.MergeNodeCells.
	/// </summary>
	public float NodeSize;

	public float NodeAlpha;

	//------------------------------------------------------------------------------------------------------------
	// PRIVATE VARIABLES
	//------------------------------------------------------------------------------------------------------------	

	private NodeType FirstNodeType;

	/// <summary>
	/// The type the flood fill collects. It is set to Blank when leftover blank cells are filled
	/// with the target type.
	/// </summary>
	private NodeType SecondNodeType;

	/// <summary>
	/// Swiped node, appended to the merge group so it takes part in the cell shape. When it is
	/// null, the merged nodes become TargetType instead of this node's type.
	/// </summary>
	private Node FirstNode;

	/// <summary>
	/// Row-major board, with index = row * ColCount + col. Both GetNodeAtPos and GetNeighbourNode
	/// depend on InitsaliseGame adding nodes in exactly this order.
	/// </summary>
	private List<Node> ActiveNodeList = new List<Node>();

	/// <summary>
	/// Pool of disabled nodes that GetFreeNode reuses before instantiating new ones.
	/// </summary>
	private List<Node> FreeNodeList = new List<Node>();

	/// <summary>
	/// Current merge group: the seed, the nodes gathered by the flood fill, and then FirstNode if
	/// it is set.
	/// </summary>
	private List<Node> MergedNodeList = new List<Node>();

	/// <summary>
	/// True only between the two 0.6 s waits of an animated merge. It gates the per-frame scaling
	/// in Update.
	/// </summary>
	private bool NodeScaling;

	//------------------------------------------------------------------------------------------------------------
	// PUBLIC DELEGATE EVENTS
	//------------------------------------------------------------------------------------------------------------

	public event EventHandler<LevelCompleteEventArgs> LevelCompleteEvent;

	protected void OnLevelCompleteEvent(LevelCompleteEventArgs args)
	{
		if (LevelCompleteEvent != null)
			LevelCompleteEvent (this, args);
	}

	//------------------------------------------------------------------------------------------------------------
	// UNITY FUNCTIONS .
	//------------------------------------------------------------------------------------------------------------

	void Awake()
	{
		// Node raises these events statically, so OnDestroy must unsubscribe them or the events
		// would still reference this destroyed controller.
		Node.NodeInteractionEvent += NodeInteractionEventListener;
		Node.NodeTouchEvent += NodeTouchEventListener;
	}

	void OnDestroy()
	{
		Node.NodeInteractionEvent -= NodeInteractionEventListener;
		Node.NodeTouchEvent -= NodeTouchEventListener;
		// Also empties Node's static sub node and merge lists, since they outlive this instance.
		Node.ClearSubNodeList ();
		Node.ClearMergeList ();
	}

	//------------------------------------------------------------------------------------------------------------
	// PUBLIC FUNCTIONS .
	//------------------------------------------------------------------------------------------------------------

	public void InitsaliseGame()
	{
		HideIndicator ();
		// Stops any pending slide or merge coroutine before the nodes are returned to the pool, so
		// that it cannot later change recycled nodes.
		StopAllCoroutines ();
		NodeScaling = false;
		CurrentAnimator.Rebind ();
		FreeAllNodes ();

		// For Total Rows.
		for (int rowIndex = 0; rowIndex < CurrentLevel.RowCount; rowIndex++) 
		{
			// For Total Cols.
			for (int colIndex = 0; colIndex < CurrentLevel.ColCount; colIndex++) 
			{
				// Index Calculation.
				int index = rowIndex * CurrentLevel.ColCount + colIndex;

				// Create a New Instance.
				Node nodeObj = GetFreeNode();
	
				// Valid Node.
				nodeObj.Initalise(index);
				nodeObj.name = "Node_" + rowIndex + "_" + colIndex;

				// Added to Active List.
				ActiveNodeList.Add (nodeObj);
			}
		}

		// Input stays off here; only a later ActivateAllNodes call turns it on.
		GameController.IsActive = false;
		CurrentLevel.PlayCount = 0;
		CurrentLevel.HintIndicationIndex = 0;

		ShowAllActiveNodes ();
		ClearNodeInteractionStatus ();
		ChangeHeaderForFreeNodes ();
		ChangeHeaderForFreeSubNodes ();

		// Cell dimensions come from the level, so the slide ghost and hint match the grid.
		DummyNodeRef.transform.localScale = new Vector3 (CurrentLevel.NodeWidth, CurrentLevel.NodeHeight, 1);	
		Hint.transform.localScale = new Vector3 (CurrentLevel.NodeWidth, CurrentLevel.NodeHeight, 1);
	}

	//------------------------------------------------------------------------------------------------------------
	// PRIVATE FUNCTIONS .
	//------------------------------------------------------------------------------------------------------------

	private void NodeChainReactionComplete()
	{
		// Check Target Status.
		bool result = true;
		// First test: the target is met when every node that is neither Blank nor Block has
		// TargetType.
		foreach (Node nodeObj in ActiveNodeList) 
		{
			if (nodeObj.CurrentNodeType == NodeType.Blank || nodeObj.CurrentNodeType == NodeType.Block)
				continue;
			if (nodeObj.CurrentNodeType != CurrentLevel.TargetType)
			{
				result = false;
				break;
			}
		}

		// Target Completed.
		if (result == true) 
		{
			// If no blank remains, the level succeeds. Otherwise the connected blank region
			// containing the first blank is recoloured to TargetType. The merge coroutine calls
			// this method again, so each pass removes at least one blank until none are left.
			if(GetBlankNode() == null)
			{
				HideAllActiveNodes();
				OnLevelCompleteEvent(new LevelCompleteEventArgs(GameStatus.Success));
				return;
			}

			// Merge Blank Nodes into Target.
			FirstNode = null;
			SecondNodeType = NodeType.Blank;
			MergedNodeList.Clear ();
			MergedNodeList.Add (GetBlankNode ());
			RefreshMergeNodeList ();
			StartCoroutine(PerformNodeMergeAction());

			if (AudioPlayerController.Instance != null)
				AudioPlayerController.Instance.PlayAudioClip(AudioClipName.NodeMovement, 0f);
			return;
		}

		// No More Move to Complete Target.
		result = true;
		// Checks run in order and the first match wins. If no node has indicators left, the result
		// is NoMoreMoves even when other conditions also hold.
		foreach (Node nodeObj in ActiveNodeList) 
		{
			if (nodeObj.GetIndicatorCount() > 0)
			{
				result = false;
				break;
			}
		}

		// No More Move.
		if (result == true) {
			HideAllActiveNodes();
			OnLevelCompleteEvent(new LevelCompleteEventArgs(GameStatus.NoMoreMoves));
			return;
		}

		// No More Target.
		result = true;
		// No node of the target type remains on the board.
		foreach (Node nodeObj in ActiveNodeList) 
		{
			if (nodeObj.CurrentNodeType == CurrentLevel.TargetType)
			{
				result = false;
				break;
			}
		}

		// No More Target.
		if (result == true) {
			HideAllActiveNodes();
			OnLevelCompleteEvent(new LevelCompleteEventArgs(GameStatus.NoMoreTargets));
			return;
		}

		// No More Move for Targets.
		result = true;
		// Target nodes exist, but none of them has indicators left.
		foreach (Node nodeObj in ActiveNodeList) 
		{
			if (nodeObj.CurrentNodeType == CurrentLevel.TargetType && nodeObj.GetIndicatorCount() > 0)
			{
				result = false;
				break;
			}
		}

		// No More Move.
		if (result == true) {
			HideAllActiveNodes();
			OnLevelCompleteEvent(new LevelCompleteEventArgs(GameStatus.NoMovesForTargets));
			return;
		}

		// No More Moves.
		result = false;
		// Move limit is used only in Counter mode, once PlayCount reaches TargetCount.
		if (CurrentLevel.PlayCount >= CurrentLevel.TargetCount && CurrentLevel.GamePlayMode == GamePlayMode.Counter) 
		{
			result = true;
		}

		// Level Complete!
		if (result == true) 
		{
			HideAllActiveNodes();
			OnLevelCompleteEvent(new LevelCompleteEventArgs(GameStatus.CounterComplete));
			return;
		}

		// No end condition was met, so input is re-enabled for the next move.
		ActivateAllNodes ();
	}

	/// <summary>
	/// Replays the next solution step through the same listener a real swipe uses, so the step
	/// passes its own match check. It runs only in Automatic mode, while input is on and while
	/// steps remain.
	/// </summary>
	public void PlayAutoHintAction()
	{
		if (GameController.IsActive == false || CurrentLevel.GamePlayMode != GamePlayMode.Automatic || CurrentLevel.LevelSolutionDataList.Count <= CurrentLevel.HintIndicationIndex)
			return;

		LevelSolutionData solutionData = CurrentLevel.GetLevelSolutionData(CurrentLevel.HintIndicationIndex);
		NodeInteractionEventListener (solutionData.RowIndex, solutionData.ColIndex, solutionData.InteractionType);
	}

	//------------------------------------------------------------------------------------------------------------
	// NODE CHAIN REACTION FUNCTIONS 
	//------------------------------------------------------------------------------------------------------------	

	private IEnumerator PerformNodeChainReactionToBlankNode(int rowIndex, int colIndex, InteractionType interactionType)
	{
		// Only started from the listener after the neighbour was found non-null and Blank.
		Node firstNode = GetNodeAtPos (rowIndex, colIndex);
		Node secondNode = GetNeighbourNode (rowIndex, colIndex, interactionType);

		// Keep Indicator!
		firstNode.PopSubNodeToFreePool ();

		// Update Counter
		CurrentLevel.PlayCount ++;
		// Advances to the following solution step, which the hint and auto play will use next.
		CurrentLevel.HintIndicationIndex ++;

		// Dummy Animation!
		DummyNodeRef.Show (firstNode.GetPosition (), secondNode.GetPosition (), firstNode.CurrentNodeType);
		if (AudioPlayerController.Instance != null)
			AudioPlayerController.Instance.PlayAudioClip(AudioClipName.NodeMovement, 0f);
		// Node types change only after the ghost animation finishes.
		yield return new WaitForSeconds (DummyNode.AnimationTime);
		DummyNodeRef.Hide ();

		// The neighbour must take the type before the swiped node is blanked; in the reverse order
		// it would copy Blank.
		secondNode.ChangeNode (firstNode.CurrentNodeType);
		firstNode.ChangeNode (NodeType.Blank);

		secondNode.ActivateCommonNode ();
		firstNode.ActivateCommonNode ();

		// The count is read once because each PopSubNode changes it; all remaining sub nodes move
		// with the node to its new cell.
		int indicatorCount = firstNode.GetIndicatorCount();
		for (int index = 0; index < indicatorCount; index++)
		{
			// Pop From First Stack to Second Stack.
			SubNode subNode = firstNode.PopSubNode();
			secondNode.PushSubNode(subNode);
		}

		// Complete Chain Reaction.
		NodeChainReactionComplete();
	}

	/// <summary>
	/// Touch start suspends input and hides the hint; touch end re-enables everything.
	/// </summary>
	private void NodeTouchEventListener(InteractionType interactionType)
	{
		// TouhesBegan.
		if (interactionType == InteractionType.TouchesBegan) 
		{
			GameController.IsActive = false;
			HideIndicator();
		}

		// TouchesEnd.
		if (interactionType == InteractionType.TouchesEnd) 
		{
			ActivateAllNodes();
		}
	}

	/// <summary>
	/// Input is frozen for the whole move. Every early exit either starts a coroutine, which later
	/// re-enables input through NodeChainReactionComplete, or calls ActivateAllNodes directly.
	/// </summary>
	private void NodeInteractionEventListener(int rowIndex, int colIndex, InteractionType interactionType)
	{
		// Freeze the Chain Reaction.
		DeActivateAllNodes ();

		// Hint Interaction.
		if (CurrentLevel.GamePlayMode == GamePlayMode.Automatic) 
		{
			// In Automatic mode only the swipe matching the current solution step is accepted; any
			// other swipe just restores input.
			LevelSolutionData solutionData = CurrentLevel.GetLevelSolutionData(CurrentLevel.HintIndicationIndex);
			if(solutionData.RowIndex != rowIndex || solutionData.ColIndex != colIndex || solutionData.InteractionType != interactionType)
			{
				ActivateAllNodes();
				return;
			}
		}

		// Get Node From Index.
		Node firstNode = GetNodeAtPos (rowIndex, colIndex);

		// Found it!
		if (firstNode != null) 
		{
			// Get Node Type.
			FirstNodeType = firstNode.CurrentNodeType;

			// Get Neighbour.
			Node secondNode = GetNeighbourNode (rowIndex, colIndex, interactionType);

			// Found!
			if (secondNode != null) 
			{
				// Get Node Type.
				SecondNodeType = secondNode.CurrentNodeType;

				// Valid Node Type.
				if(FirstNodeType != SecondNodeType && SecondNodeType != NodeType.Block)
				{
					// Neighbour is Blank.
					if(SecondNodeType == NodeType.Blank)
					{
						// Blank neighbour: the node slides instead of merging.
						StartCoroutine(PerformNodeChainReactionToBlankNode(rowIndex, colIndex, interactionType));
						return;
					}

					// Keep Indicator!
					firstNode.PopSubNodeToFreePool ();

					// Update Counter
					CurrentLevel.PlayCount ++;
					CurrentLevel.HintIndicationIndex ++;

					// Initalise Merged List.
					FirstNode = firstNode;
					// Seeds the flood fill with the neighbour. For example, swiping a red node
					// into a blue one that touches two more blues gathers those 3 blues plus the
					// red, and all 4 turn red.
					MergedNodeList.Clear ();
					MergedNodeList.Add (secondNode);
					RefreshMergeNodeList ();
					StartCoroutine(PerformNodeMergeAction());

					if (AudioPlayerController.Instance != null)
						AudioPlayerController.Instance.PlayAudioClip(AudioClipName.NodeMovement, 0f);
					return;
				}
				else
				{
					// Start Chain Reation.
					ActivateAllNodes();
					return;
				}
			}
		}

		// Start Chain Reation.
		ActivateAllNodes ();
	}

	// Refresh Merge Node List.
	private void RefreshMergeNodeList()
	{
		// Find Joint Point.
		for (int index = 0; index < MergedNodeList.Count; index++)
		{
			// The list grows while it is being iterated, and Count is re-read on each pass, so
			// this works as a breadth-first flood fill over four-way neighbours. The Exists checks
			// stop a node from being added twice, which keeps the loop finite.
			Node node = MergedNodeList[index];

			Node leftNode = GetNeighbourNode(node.GetNodeIndex(), InteractionType.SwipeLeft);
			if (leftNode != null && leftNode.CurrentNodeType == SecondNodeType && MergedNodeList.Exists(x=>x == leftNode) == false)
			{
				MergedNodeList.Add(leftNode);
			}

			Node rightNode = GetNeighbourNode(node.GetNodeIndex(), InteractionType.SwipeRight);
			if (rightNode != null && rightNode.CurrentNodeType == SecondNodeType && MergedNodeList.Exists(x=>x == rightNode) == false)
			{
				MergedNodeList.Add(rightNode);
			}

			Node topNode = GetNeighbourNode(node.GetNodeIndex(), InteractionType.SwipeTop);
			if (topNode != null && topNode.CurrentNodeType == SecondNodeType && MergedNodeList.Exists(x=>x == topNode) == false)
			{
				MergedNodeList.Add(topNode);
			}

			Node bottomNode = GetNeighbourNode(node.GetNodeIndex(), InteractionType.SwipeBottom);
			if (bottomNode != null && bottomNode.CurrentNodeType == SecondNodeType && MergedNodeList.Exists(x=>x == bottomNode) == false)
			{
				MergedNodeList.Add(bottomNode);
			}
		}

		// Clear Shared List.
		Node.ClearMergeList ();

		// Add First Node.
		if(FirstNode != null)
		{
			// FirstNode is added after the fill, so it is shaped and recoloured with the group but
			// never used as a fill seed.
			MergedNodeList.Add(FirstNode);
		}

		// Refresh Merge Cell.
		if (MergedNodeList.Count > 1) {
			// A single node has no neighbours in the group to join, so its cell shape is left
			// untouched.
			RefreshMergeNodeCellList();
		}
	}


	// Refresh Merge Node Cell List.
	private void RefreshMergeNodeCellList()
	{
		// Refresh All Available Cell.
		foreach (Node node in MergedNodeList) 
		{
			// Each direction where a group member touches this node adds a bit: top (row-1) 1,
			// bottom 2, left 4, right 8. For example, members above and to the right give 1 + 8 =
			// 9, which is TopRight.
			int hexValue = 0;

			if(MergedNodeList.Exists(x=>x.CurrentRowIndex == node.CurrentRowIndex-1 && x.CurrentColIndex == node.CurrentColIndex))
			{
				hexValue += 1;
			}

			if(MergedNodeList.Exists(x=>x.CurrentRowIndex == node.CurrentRowIndex+1 && x.CurrentColIndex == node.CurrentColIndex))
			{
				hexValue += 2;
			}

			if(MergedNodeList.Exists(x=>x.CurrentRowIndex == node.CurrentRowIndex && x.CurrentColIndex == node.CurrentColIndex-1))
			{
				hexValue += 4;
			}

			if(MergedNodeList.Exists(x=>x.CurrentRowIndex == node.CurrentRowIndex && x.CurrentColIndex == node.CurrentColIndex+1))
			{
				hexValue += 8;
			}

			// All 16 combinations are mapped; 0, a node with no adjacent member, falls to None.
			NodeMergeType mergeType = NodeMergeType.None;
			switch(hexValue)
			{
			case 1:
				mergeType = NodeMergeType.Top;
				break;
			case 2:
				mergeType = NodeMergeType.Bottom;
				break;
			case 4:
				mergeType = NodeMergeType.Left;
				break;
			case 8:
				mergeType = NodeMergeType.Right;
				break;
			case 3:
				mergeType = NodeMergeType.TopBottom;
				break;
			case 5:
				mergeType = NodeMergeType.TopLeft;
				break;
			case 9:
				mergeType = NodeMergeType.TopRight;
				break;
			case 6:
				mergeType = NodeMergeType.BottomLeft;
				break;
			case 10:
				mergeType = NodeMergeType.BottomRight;
				break;
			case 12:
				mergeType = NodeMergeType.LeftRight;
				break;
			case 7:
				mergeType = NodeMergeType.TopBottomLeft;
				break;
			case 11:
				mergeType = NodeMergeType.TopBottomRight;
				break;
			case 13:
				mergeType = NodeMergeType.TopLeftRight;
				break;
			case 14:
				mergeType = NodeMergeType.BottomLeftRight;
				break;
			case 15:
				mergeType = NodeMergeType.TopBottomLeftRight;
				break;
			default:
				mergeType = NodeMergeType.None;
				break;
			}

			// Deactivate COmmon cell.
			node.DeActivateCommonNode();
			node.MergeNodeCells(mergeType);
		}
	}

	/// <summary>
	/// Returns the first Blank node in row-major order, or null if the board has none.
	/// </summary>
	private Node GetBlankNode()
	{
		// Update to Selected Type.
		Node blankNode = null;
		foreach (Node node in ActiveNodeList) 
		{
			if(node.CurrentNodeType == NodeType.Blank)
			{
				blankNode = node;
				break;
			}
		}
		return blankNode;
	}

	// Merge Animation for Merged Nodes.
	private IEnumerator PerformNodeMergeAction()
	{
		//-------------------------------------------------------------------------
		// If more than one cell selected, then animate it!
		//-------------------------------------------------------------------------
		if (MergedNodeList.Count > 1) 
		{
			CurrentAnimator.SetTrigger("Activate");

			NodeScaling = true;
			yield return new WaitForSeconds(0.6f);

			foreach (Node nodeObj in MergedNodeList) 
			{
				// Update to Target Type.
				if(FirstNode == null)
				{
					nodeObj.ChangeNode(CurrentLevel.TargetType);
				}

				// Update to Target Type.
				if(FirstNode != null)
				{
					nodeObj.ChangeNode(FirstNode.CurrentNodeType);
				}					
			}

			CurrentAnimator.SetTrigger("DeActivate");
			yield return new WaitForSeconds(0.6f);
			NodeScaling = false;
		} 
		//-------------------------------------------------------------------------
		// if only one cell selected, direct update it as target!
		//-------------------------------------------------------------------------
		else 
		{
			// Update to Selected Type.
			foreach (Node nodeObj in MergedNodeList) 
			{
				nodeObj.ChangeNode(CurrentLevel.TargetType);
			}
		}

		// Common Cell Activation for all merged Node.
		foreach (Node nodeObj in MergedNodeList) 
		{
			// Restores the common cell that RefreshMergeNodeCellList switched off.
			nodeObj.ActivateCommonNode();
		}

		// Re-evaluates the board, which may start another blank-fill pass.
		NodeChainReactionComplete();
	}

	//------------------------------------------------------------------------------------------------------------
	// NODE SCALING
	//------------------------------------------------------------------------------------------------------------	

	void Update()
	{
		// Per-frame scaling runs only during an animated merge.
		if (NodeScaling == false)
			return;

		Node.MergeNodeCells (NodeSize, NodeAlpha);
	}
	
	//------------------------------------------------------------------------------------------------------------
	// NODE HANDLING .
	//------------------------------------------------------------------------------------------------------------	

	private void ChangeHeaderForFreeNodes()
	{
		foreach (Node node in FreeNodeList) 
		{
			// Pooled nodes are kept under the inactive header.
			node.transform.parent = DeActiveNodeHeader;
		}
	}

	private void ChangeHeaderForFreeSubNodes()
	{
		foreach (SubNode subNode in Node.SubNodeFreeList) 
		{
			subNode.transform.parent = DeActiveSubNodeHeader;
		}
	}

	/// <summary>
	/// Reuses the oldest pooled node if there is one; otherwise it clones NodeRef. In both cases
	/// the node is parented under the active header.
	/// </summary>
	private Node GetFreeNode()
	{
		if (FreeNodeList.Count == 0) 
		{
			Node newNode = Instantiate(NodeRef);
			newNode.transform.parent = ActiveNodeHeader;
			return newNode;
		} 

		Node existingNode = FreeNodeList [0];
		FreeNodeList.RemoveAt (0);
		existingNode.transform.parent = ActiveNodeHeader;
		return existingNode;
	}

	/// <summary>
	/// Strips every sub node, disables each node and pools it. The list is cleared after the loop
	/// because it cannot be changed during the foreach.
	/// </summary>
	private void FreeAllNodes()
	{
		foreach (Node node in ActiveNodeList)
		{
			node.PopAllSubNodeToFreePool();
			FreeNodeList.Add(node);
			node.DisableNode();
			node.transform.parent = DeActiveNodeHeader;
		}
		ActiveNodeList.Clear ();
	}

	/// <summary>
	/// The hint is shown before touch is enabled, and every node's interaction status is reset.
	/// </summary>
	public void ActivateAllNodes()
	{
		GameController.IsActive = true;
		ShowHintIndicator ();
		StartNodeInteraction ();
		ClearNodeInteractionStatus ();
	}

	public void DeActivateAllNodes()
	{
		GameController.IsActive = false;
		HideIndicator ();
		StopNodeInteraction ();
		ClearNodeInteractionStatus ();
	}

	private void StartNodeInteraction()
	{
		foreach (Node node in ActiveNodeList)
		{
			node.EnableTouch();
		}
	}

	private void StopNodeInteraction()
	{
		foreach (Node node in ActiveNodeList)
		{
			node.DisableTouch();
		}
	}

	public void ClearNodeInteractionStatus()
	{
		foreach (Node node in ActiveNodeList)
		{
			node.RefreshInteractionStatus();
		}
	}

	/// <summary>
	/// In Automatic mode it draws the hint from the current step's cell to the neighbour in that
	/// step's direction.
	/// </summary>
	private void ShowHintIndicator ()
	{
		if (CurrentLevel.GamePlayMode != GamePlayMode.Automatic)
			return;

		HideIndicator ();

		// Show Indicator.
		LevelSolutionData solutionData = CurrentLevel.GetLevelSolutionData (CurrentLevel.HintIndicationIndex);
		Node firstNode = GetNodeAtPos (solutionData.RowIndex, solutionData.ColIndex);
		Node secondNode = GetNeighbourNode (solutionData.RowIndex, solutionData.ColIndex, solutionData.InteractionType);
		Hint.Show (firstNode.GetPosition(), secondNode.GetPosition(), firstNode.GetNodeType());
	}

	private void HideIndicator()
	{
		Hint.Hide ();		
	}

	public void HideAllActiveNodes()
	{
		NodeAnimator.SetTrigger ("Hide");
		SubNodeAnimator.SetTrigger ("Hide");
	}

	public void ShowAllActiveNodes()
	{
		NodeAnimator.SetTrigger ("Show");
		SubNodeAnimator.SetTrigger ("Show");
	}

	private Node GetNodeAtPos(int rowIndex, int colIndex)
	{
		Node result = null;

		// Off-grid coordinates return null rather than wrapping into another row.
		if (colIndex >= 0 && rowIndex >= 0 && colIndex < CurrentLevel.ColCount && rowIndex < CurrentLevel.RowCount) 
		{
			int index = rowIndex * CurrentLevel.ColCount + colIndex;
			result = ActiveNodeList[index];
		}

		return result;
	}

	private Node GetNodeAtPos(int nodeIndex)
	{
		// Converts a flat index back to a cell; for example, with ColCount 4, index 9 is row 2,
		// col 1.
		int rowIndex = nodeIndex / CurrentLevel.ColCount;
		int colIndex = nodeIndex % CurrentLevel.ColCount;
		return GetNodeAtPos (rowIndex, colIndex);
	}

	private Node GetNeighbourNode(int rowIndex, int colIndex, InteractionType interactionType)
	{
		// Row 0 is the top row, so SwipeTop decreases the row. Other interaction types leave the
		// position unchanged and return the node itself. Neighbours that fall off the grid return
		// null.
		if (interactionType == InteractionType.SwipeRight)
			colIndex += 1;
		if (interactionType == InteractionType.SwipeLeft)
			colIndex -= 1;
		if (interactionType == InteractionType.SwipeTop)
			rowIndex -= 1;
		if (interactionType == InteractionType.SwipeBottom)
			rowIndex += 1;

		Node result = null;

		if (colIndex >= 0 && rowIndex >= 0 && colIndex < CurrentLevel.ColCount && rowIndex < CurrentLevel.RowCount) 
		{
			int index = rowIndex * CurrentLevel.ColCount + colIndex;
			result = ActiveNodeList[index];
		}
		
		return result;
	}

	private Node GetNeighbourNode(int nodeIndex, InteractionType interactionType)
	{
		int rowIndex = nodeIndex / CurrentLevel.ColCount;
		int colIndex = nodeIndex % CurrentLevel.ColCount;
		return GetNeighbourNode (rowIndex, colIndex, interactionType);
	}
}
