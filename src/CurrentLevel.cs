/*
 * Holds the active level's settings in static state, so any script can read them without a
 * reference. InitaliseLevel copies grid size, mode, difficulty, nodes and solution steps from the
 * level container. It then picks a node layout, centres the grid and derives the move and time
 * budgets from the solution length and difficulty. During play other code updates PlayCount,
 * PlayTime and GameStatus, and UpdateLevelStatus turns them into a star rating saved through
 * PlayerPrefData.
 */
using System.Collections.Generic;
using UnityEngine;

public class CurrentLevel : MonoBehaviour
{
	public static List<NodeData> NodeDataList = new List<NodeData>();

	public static List<LevelSolutionData> LevelSolutionDataList = new List<LevelSolutionData>();

	public LevelDataContainer LevelDataContainer;

	public NodeVarientContainer NodeVarientContainer;

	public static NodeVarientData NodeVarientData;

	/// <summary>
	/// When false, InitaliseLevelData ignores the level's own mode and forces Automatic.
	/// </summary>
	private static bool defaultMode;

	private static int hintIndicationIndex;

	/// <summary>
	/// Number of solution steps in the loaded level, the minimum move count used by the move budget
	/// and the star thresholds.
	/// </summary>
	private static int SolutionCount = 0;

	/// <summary>
	/// Sum of every node's SubNodeType cast to int, used as an upper cap on TargetCount.
	/// </summary>
	private static int IndicationCount = 0;

	private static int levelIndex = 0;

	/// <summary>
	/// Centre of the top-left node, from which the other nodes are laid out using the node size and
	/// gaps.
	/// </summary>
	private static Vector2 startPoint;

	private static float nodeWidth;

	private static float nodeHeight;

	private static float deltaX;

	private static float deltaY;

	private static GameStatus gameStatus;

	private static int playCount;

	private static int targetCount;

	private static float playTime;

	private static float targetTime;

	private static int rowCount;

	private static int colCount;

	private static NodeType targetType;

	private static NodeVarient nodeVarient;

	private static GamePlayMode gamePlayMode;

	private static DifficultyLevel difficultyLevel;

	public static bool DefaultMode
	{
		get
		{
			return CurrentLevel.defaultMode;
		}
		set
		{
			CurrentLevel.defaultMode = value;
		}
	}

	public static int HintIndicationIndex
	{
		get
		{
			return CurrentLevel.hintIndicationIndex;
		}
		set
		{
			CurrentLevel.hintIndicationIndex = value;
		}
	}

	public static Vector2 StartPoint
	{
		get
		{
			return CurrentLevel.startPoint;
		}
		set
		{
			CurrentLevel.startPoint = value;
		}
	}

	public static float NodeWidth
	{
		get
		{
			return CurrentLevel.nodeWidth;
		}
		set
		{
			CurrentLevel.nodeWidth = value;
		}
	}

	public static float NodeHeight
	{
		get
		{
			return CurrentLevel.nodeHeight;
		}
		set
		{
			CurrentLevel.nodeHeight = value;
		}
	}

	public static float DeltaX
	{
		get
		{
			return CurrentLevel.deltaX;
		}
		set
		{
			CurrentLevel.deltaX = value;
		}
	}

	public static float DeltaY
	{
		get
		{
			return CurrentLevel.deltaY;
		}
		set
		{
			CurrentLevel.deltaY = value;
		}
	}

	public static int LevelIndex
	{
		get
		{
			return CurrentLevel.levelIndex;
		}
		set
		{
			CurrentLevel.levelIndex = value;
		}
	}

	public static GameStatus GameStatus
	{
		get
		{
			return CurrentLevel.gameStatus;
		}
		set
		{
			CurrentLevel.gameStatus = value;
		}
	}

	public static int PlayCount
	{
		get
		{
			return CurrentLevel.playCount;
		}
		set
		{
			CurrentLevel.playCount = value;
		}
	}

	public static int TargetCount
	{
		get
		{
			return CurrentLevel.targetCount;
		}
		set
		{
			CurrentLevel.targetCount = value;
		}
	}

	public static float PlayTime
	{
		get
		{
			return CurrentLevel.playTime;
		}
		set
		{
			CurrentLevel.playTime = value;
		}
	}

	public static float TargetTime
	{
		get
		{
			return CurrentLevel.targetTime;
		}
		set
		{
			CurrentLevel.targetTime = value;
		}
	}

	public static int RowCount
	{
		get
		{
			return CurrentLevel.rowCount;
		}
		set
		{
			CurrentLevel.rowCount = value;
		}
	}

	public static int ColCount
	{
		get
		{
			return CurrentLevel.colCount;
		}
		set
		{
			CurrentLevel.colCount = value;
		}
	}

	public static NodeType TargetType
	{
		get
		{
			return CurrentLevel.targetType;
		}
		set
		{
			CurrentLevel.targetType = value;
		}
	}

	public static NodeVarient NodeVarient
	{
		get
		{
			return CurrentLevel.nodeVarient;
		}
		set
		{
			CurrentLevel.nodeVarient = value;
		}
	}

	public static GamePlayMode GamePlayMode
	{
		get
		{
			return CurrentLevel.gamePlayMode;
		}
		set
		{
			CurrentLevel.gamePlayMode = value;
		}
	}

	public static DifficultyLevel DifficultyLevel
	{
		get
		{
			return CurrentLevel.difficultyLevel;
		}
		set
		{
			CurrentLevel.difficultyLevel = value;
		}
	}

	/// <summary>
	/// Level data must load first, because the layout step reads RowCount, ColCount,
	/// DifficultyLevel, SolutionCount and IndicationCount set by it.
	/// </summary>
	public void InitaliseLevel()
	{
		this.InitaliseLevelData();
		this.InitaliseNodeVarientData();
	}

	private void InitaliseLevelData()
	{
		LevelData currentLevelData = this.LevelDataContainer.GetCurrentLevelData();
		CurrentLevel.RowCount = currentLevelData.RowCount;
		CurrentLevel.ColCount = currentLevelData.ColCount;
		CurrentLevel.TargetType = currentLevelData.TargetType;
		CurrentLevel.DifficultyLevel = currentLevelData.DifficultyLevel;
		// Only when DefaultMode is true does the level's stored mode apply.
		CurrentLevel.GamePlayMode = CurrentLevel.DefaultMode ? currentLevelData.GamePlayMode : GamePlayMode.Automatic;
		CurrentLevel.IndicationCount = 0;
		CurrentLevel.NodeDataList.Clear();
		foreach (NodeData nodeData in currentLevelData.NodeDataList)
		{
			// Each node adds the integer value of its SubNodeType, so a level whose nodes all have
			// value zero caps the target at zero moves.
			CurrentLevel.IndicationCount += (int)nodeData.SubNodeType;
			CurrentLevel.NodeDataList.Add(nodeData);
		}
		// The solution list is refilled only in Automatic mode; in other modes it keeps whatever
		// the previous load left in it.
		if (CurrentLevel.GamePlayMode == GamePlayMode.Automatic)
		{
			CurrentLevel.LevelSolutionDataList.Clear();
			foreach (LevelSolutionData solutionData in currentLevelData.LevelSolutionDataList)
			{
				CurrentLevel.LevelSolutionDataList.Add(solutionData);
			}
		}
		// The count comes from the level data even when the static solution list was not refilled.
		CurrentLevel.SolutionCount = currentLevelData.LevelSolutionDataList.Count;
	}

	private void InitaliseNodeVarientData()
	{
		// The variant passed in is a request; the variant actually returned replaces it, so later
		// loads start from the last chosen one.
		CurrentLevel.NodeVarientData = this.NodeVarientContainer.GetCurrentNodeVarientData(CurrentLevel.NodeVarient, CurrentLevel.RowCount, CurrentLevel.ColCount);
		CurrentLevel.NodeVarient = CurrentLevel.NodeVarientData.NodeVarient;
		Vector2 firstNodePos = Vector2.zero;
		// Example: 4 columns, width 100, gap 10 gives a grid 430 wide; halved and negated that is
		// -215, plus half a node gives -165, the centre of the leftmost node in a grid centred on
		// x = 0.
		firstNodePos.x = CurrentLevel.ColCount * CurrentLevel.NodeVarientData.NodeWidth + (CurrentLevel.ColCount - 1) * CurrentLevel.NodeVarientData.DeltaX;
		firstNodePos.x *= -0.5f;
		firstNodePos.x += CurrentLevel.NodeVarientData.NodeWidth * 0.5f;
		// The same sum for rows gives the centre of the top row, which is then moved down by half
		// the banner height.
		firstNodePos.y = CurrentLevel.RowCount * CurrentLevel.NodeVarientData.NodeHeight + (CurrentLevel.RowCount - 1) * CurrentLevel.NodeVarientData.DeltaY;
		firstNodePos.y *= 0.5f;
		firstNodePos.y -= CurrentLevel.NodeVarientData.NodeHeight * 0.5f;
		firstNodePos.y -= ConstantValue.BannerAddHeight / 2f;
		CurrentLevel.StartPoint = firstNodePos;
		CurrentLevel.NodeWidth = CurrentLevel.NodeVarientData.NodeWidth;
		CurrentLevel.NodeHeight = CurrentLevel.NodeVarientData.NodeHeight;
		CurrentLevel.DeltaX = CurrentLevel.NodeVarientData.DeltaX;
		CurrentLevel.DeltaY = CurrentLevel.NodeVarientData.DeltaY;
		int extraMoves = 0;
		float secondsPerMove = 0f;
		// A difficulty not listed here leaves zero extra moves and zero seconds per move, so
		// TargetTime becomes 0.
		switch (CurrentLevel.DifficultyLevel)
		{
		case DifficultyLevel.Trainy:
			extraMoves = 10;
			secondsPerMove = 3f;
			break;
		case DifficultyLevel.Simple:
			extraMoves = 3;
			secondsPerMove = 2.5f;
			break;
		case DifficultyLevel.Medium:
			extraMoves = 2;
			secondsPerMove = 2f;
			break;
		case DifficultyLevel.Hard:
			extraMoves = 1;
			secondsPerMove = 1.75f;
			break;
		case DifficultyLevel.Extreme:
			extraMoves = 0;
			secondsPerMove = 1.5f;
			break;
		}
		// Example: 8 solution steps on Medium give 10 moves; with an IndicationCount of 9 the cap
		// lowers it to 9, and the time limit becomes 9 × 2 = 18 seconds.
		CurrentLevel.TargetCount = CurrentLevel.SolutionCount + extraMoves;
		CurrentLevel.TargetCount = CurrentLevel.TargetCount <= CurrentLevel.IndicationCount ? CurrentLevel.TargetCount : CurrentLevel.IndicationCount;
		CurrentLevel.TargetTime = CurrentLevel.TargetCount * secondsPerMove;
	}

	/// <summary>
	/// An index outside the list makes the List indexer throw ArgumentOutOfRangeException.
	/// </summary>
	public static NodeData GetNodeData(int index)
	{
		return CurrentLevel.NodeDataList[index];
	}

	public static LevelSolutionData GetLevelSolutionData(int index)
	{
		return CurrentLevel.LevelSolutionDataList[index];
	}

	/// <summary>
	/// Automatic play always records zero stars and the easiest difficulty always records three.
	/// Default or Counter play is rated by moves and Timmer play by time. Any other mode records
	/// nothing.
	/// </summary>
	public static void UpdateLevelStatus()
	{
		if (CurrentLevel.GamePlayMode == GamePlayMode.Automatic)
		{
			PlayerPrefData.SetLevelStatus(LevelStatus.Star0, CurrentLevel.LevelIndex);
			return;
		}
		if (CurrentLevel.DifficultyLevel == DifficultyLevel.Trainy)
		{
			PlayerPrefData.SetLevelStatus(LevelStatus.Star3, CurrentLevel.LevelIndex);
			return;
		}
		if (CurrentLevel.GamePlayMode == GamePlayMode.Default || CurrentLevel.GamePlayMode == GamePlayMode.Counter)
		{
			LevelStatus status = LevelStatus.UnLocked;
			// Example: TargetCount 18 and SolutionCount 8 leave 10 spare moves. Truncation gives 3
			// and 6, so up to 11 moves earns three stars, up to 14 earns two, and more earns one.
			int extraMoves = CurrentLevel.TargetCount - CurrentLevel.SolutionCount;
			// With no spare moves both thresholds are 0, so only a play count no larger than the
			// solution earns three stars.
			int threeStarMoves = (int)(extraMoves * 0.33f);
			int twoStarMoves = (int)(extraMoves * 0.66f);
			if (CurrentLevel.PlayCount <= CurrentLevel.SolutionCount + threeStarMoves)
			{
				status = LevelStatus.Star3;
			}
			else if (CurrentLevel.PlayCount <= CurrentLevel.SolutionCount + twoStarMoves)
			{
				status = LevelStatus.Star2;
			}
			else
			{
				status = LevelStatus.Star1;
			}
			PlayerPrefData.SetLevelStatus(status, CurrentLevel.LevelIndex);
		}
		if (CurrentLevel.GamePlayMode == GamePlayMode.Timmer)
		{
			LevelStatus status = LevelStatus.UnLocked;
			// With a TargetTime of 18 seconds, up to 12.6 seconds earns three stars, up to 16.2
			// earns two, and anything slower earns one.
			if (CurrentLevel.PlayTime <= CurrentLevel.TargetTime * 0.7f)
			{
				status = LevelStatus.Star3;
			}
			else if (CurrentLevel.PlayTime <= CurrentLevel.TargetTime * 0.9f)
			{
				status = LevelStatus.Star2;
			}
			else
			{
				status = LevelStatus.Star1;
			}
			PlayerPrefData.SetLevelStatus(status, CurrentLevel.LevelIndex);
		}
	}
}
