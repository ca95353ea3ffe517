/*
 * Draws one level button from saved progress. Initalise shows the level number as two digit
 * sprites, reads the level's status from PlayerPrefData and turns a locked level into an unlocked
 * one in the Pro version. It then switches panels, interactivity, number and star visibility, and
 * star colours to match that status. A click plays the sound and raises a static event carrying
 * the level index.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BtnImageChange
{
	public Sprite Locked;
	public Sprite UnLocked;
	public Sprite LevelClear;
}

[System.Serializable]
public class StarColorChange
{
	public Color Default;
	public Color Achived;
}
public class IndivitualLevel : MonoBehaviour {
	// Fields
	private int levelIndex;


	// Controls
	public Button LevelBtn;

	[Header ("UnLockedPanel")]
	public GameObject UnLockedPanel;
	public Image LevelNumber1;
	public Image LevelNumber2;
	public Image Star1;
	public Image Star2;
	public Image Star3;

	[Header ("LockedPanel")]
	public GameObject LockedPanel;
	/// <summary>
	/// Default is the colour for a star not yet earned and Achived for an earned one.
	/// </summary>
	public StarColorChange StarColorChange;
	public BtnImageChange BtnImageChange;


	/// <summary>
	/// Indexed by a single decimal digit, so it needs sprites for 0 through 9 in order.
	/// </summary>
	public Sprite[] NumberImageSet;

	// Properties
	public int LevelIndex
	{
		get
		{
			return levelIndex;
		}
		set
		{
			levelIndex = value;
		}
	}


	// Function
	public  void Initalise()
	{
		// Set The Number Of Level
		int levelNumber = levelIndex + 1;
		// Zero-based index 11 is level 12: the tens digit 12/10 = 1 and the ones digit 12%10 = 2
		// select sprites 1 and 2. With ten sprites this covers levels 1 to 99, and level 5 shows a
		// leading 0.
		LevelNumber1.sprite = NumberImageSet [levelNumber / 10];
		LevelNumber2.sprite = NumberImageSet [levelNumber % 10];


		// Getting Level Status from Player Pref
		LevelStatus lvlStatus = PlayerPrefData.GetLevelStatus (levelIndex);
		// Pro only lifts the lock; a level with saved stars keeps its star status.
		if (PlayerPrefData.GetGameVersion () == GameVersion.Pro) 
		{
			if (lvlStatus == LevelStatus.Locked) 
			{
				lvlStatus = LevelStatus.UnLocked;
			}
		}
		// Configure Other thing As level Status
		switch (lvlStatus) 
		{
		// A locked level hides its number and stars and cannot be clicked.
		case LevelStatus.Locked:
			LockedPanel.SetActive (true);
			UnLockedPanel.SetActive (false);
			LevelBtn.interactable = false;

			LevelNumber1.enabled = false;
			LevelNumber2.enabled = false;
			Star1.enabled = false;
			Star2.enabled = false;
			Star3.enabled = false;
			break;
		case LevelStatus.UnLocked:
			LockedPanel.SetActive (false);
			UnLockedPanel.SetActive (true);
			LevelBtn.interactable = true;

			LevelNumber1.enabled = true;
			LevelNumber2.enabled = true;
			Star1.enabled = false;
			Star2.enabled = false;
			Star3.enabled = false;
			break;
		// Star0 to Star3 all show three stars and colour the first N with Achived, so Star2 gives
		// two Achived and one Default.
		case LevelStatus.Star0:
			LockedPanel.SetActive(false);
			UnLockedPanel.SetActive (true);
			LevelBtn.interactable = true;

			LevelNumber1.enabled = true;
			LevelNumber2.enabled = true;
			Star1.enabled = true;
			Star2.enabled = true;
			Star3.enabled = true;

			Star1.color = StarColorChange.Default;
			Star2.color = StarColorChange.Default;
			Star3.color = StarColorChange.Default;
			break;
		case LevelStatus.Star1:
			LockedPanel.SetActive (false);
			UnLockedPanel.SetActive (true);
			LevelBtn.interactable = true;

			LevelNumber1.enabled = true;
			LevelNumber2.enabled = true;
			Star1.enabled = true;
			Star2.enabled = true;
			Star3.enabled = true;

			Star1.color = StarColorChange.Achived;
			Star2.color = StarColorChange.Default;
			Star3.color = StarColorChange.Default;
			break;
		case LevelStatus.Star2:
			LockedPanel.SetActive (false);
			UnLockedPanel.SetActive (true);
			LevelBtn.interactable = true;

			LevelNumber1.enabled = true;
			LevelNumber2.enabled = true;
			Star1.enabled = true;
			Star2.enabled = true;
			Star3.enabled = true;

			Star1.color = StarColorChange.Achived;
			Star2.color = StarColorChange.Achived;
			Star3.color = StarColorChange.Default;
			break;
		case LevelStatus.Star3:
			LockedPanel.SetActive (false);
			UnLockedPanel.SetActive (true);
			LevelBtn.interactable = true;

			LevelNumber1.enabled = true;
			LevelNumber2.enabled = true;
			Star1.enabled = true;
			Star2.enabled = true;
			Star3.enabled = true;

			Star1.color = StarColorChange.Achived;
			Star2.color = StarColorChange.Achived;
			Star3.color = StarColorChange.Achived;
			break;
		// Any other status only logs, leaving the button as it was last drawn.
		default:
			Debug.Log ("Star Index Changed");
			break;
		}
	
	}
	public void Refresh()
	{
		// Re-reads the saved status, so a change in progress or version shows up.
		Initalise ();
	}

	// To Handle Btn Clicking
	public void LevelBtnclicked()
	{
		if (AudioPlayerController.Instance != null) 
		{
			AudioPlayerController.Instance.PlayAudioClip (AudioClipName.ButtonClick, 0f);
		}
		LevelBtnClickedEvent (levelIndex);
	}

	/// <summary>
	/// Starts with an empty handler, so invoking it never hits null. Being static, it reaches every
	/// subscriber from every button, so subscribers must unsubscribe when destroyed.
	/// </summary>
	public static event System.Action<int> LevelBtnClickedEvent = delegate(int a){};
}
