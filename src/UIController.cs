/*
 * Routes the in-game screens and their button presses. Each public handler plays the click sound
 * when an audio player exists, may switch screens through ShowScreen, and then raises
 * UIButtonEvent with a ButtonType for whichever listener runs the game. ShowScreen keeps at most
 * one screen in CurrentScreen, hiding the old one with its animation before showing the new one.
 * InitaliseUI should run first for a level, since it clears CurrentScreen and deactivates every
 * screen at once. A resume from the pause screen is forwarded as a Resume button event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour {

	// Screens
	public HUDScreenController HUDScreen;
	public UIScreenController SuccessScreen;
	public UIScreenController FailerScreen;
	public PauseScreenController PauseScreen;
	public UIScreenController AutoPlayScreen;

	public UIScreenController FBGamePromoteScreen;
	public GameProScreenController GameProScreen;

	public LevelSelectionScreenController LevelSelectionScreen;

	/// <summary>
	/// The one screen ShowScreen last showed, or null when none is up; ShowScreen compares against
	/// it to decide what to hide.
	/// </summary>
	public UIScreenController CurrentScreen;


	public event System.EventHandler<UIButtonEventArgs> UIButtonEvent;
	protected void OnUIButtonEvent(UIButtonEventArgs args)
	{
		// With no subscribers the event is null, so the check keeps a button press from throwing.
		if (UIButtonEvent != null)
		{
			UIButtonEvent(this, args);
		}
	}



	public void Start()
	{
		// Subscribed here and removed in OnDestroy, so a destroyed controller is not called back
		// by the pause screen.
		PauseScreen.GameResumeEvent += GameResumeEventListener;
	}
	private void OnDestroy()
	{
		PauseScreen.GameResumeEvent -= GameResumeEventListener;
	}
	// Screen Controlling And Some Btn Callback

	public void InitaliseUI()
	{
		// Cleared before the instant hides so the next ShowScreen finds nothing to animate out.
		CurrentScreen = null;
		HUDScreen.HideManually ();
		SuccessScreen.HideManually ();
		FailerScreen.HideManually ();
		PauseScreen.HideManually ();
		AutoPlayScreen.HideManually ();
		FBGamePromoteScreen.HideManually ();
		GameProScreen.HideManually ();
		LevelSelectionScreen.HideManually ();
		// CurrentLevel.DefaultMode picks the starting screen: HUD when true, AutoPlay otherwise.
		if (CurrentLevel.DefaultMode) 
		{
			ShowScreen (MyScreen.HUD);
		} 
		else 
		{
			ShowScreen (MyScreen.AutoPlay);
		}
	}

	public void ShowScreen(MyScreen screen)
	{
		UIScreenController DesireScreen = null;
		switch (screen) 
		{
		case MyScreen.HUD:
			DesireScreen = HUDScreen;
			break;
		case MyScreen.Success:
			DesireScreen = SuccessScreen;
			break;
		case MyScreen.Failed:
			DesireScreen = FailerScreen;
			break;
		case MyScreen.Pause:
			DesireScreen = PauseScreen;
			break;
		case MyScreen.AutoPlay:
			DesireScreen = AutoPlayScreen;
			break;
		case MyScreen.FBGamePromote:
			DesireScreen = FBGamePromoteScreen;
			break;
		case MyScreen.GamePro:
			DesireScreen = GameProScreen;
			break;
		case MyScreen.LevelSelection:
			DesireScreen = LevelSelectionScreen;
			break;
		// These leave DesireScreen null, so the code below hides the current screen and sets
		// CurrentScreen to null.
		case MyScreen.Purchase:
		case MyScreen.Restore:
			// Closing Both Of them So Dont need any work here
			Debug.Log ("Nothing To Show Here. Only Hiding and its done in the first statement");
			break;
		default:
			break;
		}
		// A repeat request is ignored, so the same screen's Show animation is not restarted; this
		// also covers a null request while nothing is shown.
		if (CurrentScreen == DesireScreen)
		{
			return;
		}
		if (CurrentScreen != null) 
		{
			CurrentScreen.Hide();
		}
		CurrentScreen = DesireScreen;
		if (CurrentScreen != null) 
		{
			CurrentScreen.Show();
		}

	}
	public void RefreshCurretScreen()
	{
		// Only the visible screen is refreshed; hidden ones stay as they were.
		if (CurrentScreen != null) 
		{
			CurrentScreen.Refresh ();
		}
	}
	public  void OnLevelSelectionBtnClicked()
	{
		// Play Audio Here
		if (AudioPlayerController.Instance != null) 
		{
			AudioPlayerController.Instance.PlayAudioClip (AudioClipName.ButtonClick, 0f);
		}
		// The screen switches before the event is raised, so listeners see LevelSelection as
		// current.
		ShowScreen (MyScreen.LevelSelection);
		OnUIButtonEvent(new UIButtonEventArgs(ButtonType.LevelSelection));

	}
	public void OnNextBtnClicked()
	{
		// Play Audio Here
		if (AudioPlayerController.Instance != null) 
		{
			AudioPlayerController.Instance.PlayAudioClip (AudioClipName.ButtonClick, 0f);
		}
		// No screen change here; what follows is left to the event's listener.
		OnUIButtonEvent (new UIButtonEventArgs (ButtonType.NextLevel));
	}
	public void OnRestartBtnClicked()
	{
		// Play Audio Here
		if (AudioPlayerController.Instance != null) 
		{
			AudioPlayerController.Instance.PlayAudioClip (AudioClipName.ButtonClick, 0f);
		}
		OnUIButtonEvent(new UIButtonEventArgs(ButtonType.Restart));
	}
	public void FBShare()
	{
		// Play Audio Here
		if (AudioPlayerController.Instance != null) 
		{
			AudioPlayerController.Instance.PlayAudioClip (AudioClipName.ButtonClick, 0f);
		}
		OnUIButtonEvent(new UIButtonEventArgs(ButtonType.FBShare));
	}
	public void OnHintExitClicked()
	{
		// The only handler here that plays no click sound.
		OnUIButtonEvent(new UIButtonEventArgs(ButtonType.AutoHint));
	}
	public void FBPromoteContinue(){
		// Play Audio Here
		if (AudioPlayerController.Instance != null) 
		{
			AudioPlayerController.Instance.PlayAudioClip (AudioClipName.ButtonClick, 0f);
		}
		OnUIButtonEvent(new UIButtonEventArgs(ButtonType.FBPromoteContinue));
	}
	public void FBPromoteCancel(){
		// Play Audio Here
		if (AudioPlayerController.Instance != null) 
		{
			AudioPlayerController.Instance.PlayAudioClip (AudioClipName.ButtonClick, 0f);
		}
		OnUIButtonEvent(new UIButtonEventArgs(ButtonType.FBPromoteCancel));
	}
	public void OnGameProClosed(){
		// Play Audio Here
		if (AudioPlayerController.Instance != null) 
		{
			AudioPlayerController.Instance.PlayAudioClip (AudioClipName.ButtonClick, 0f);
		}
		ShowScreen (MyScreen.HUD);
		OnUIButtonEvent(new UIButtonEventArgs(ButtonType.GameProClosed));
	}
	public void InAppPurchaseContinueBtnClciked()
	{
		// Purchase maps to no screen, so this only hides whatever is current.
		ShowScreen (MyScreen.Purchase);
		OnUIButtonEvent (new UIButtonEventArgs(ButtonType.Purchase));
	}
	public void RestorePurchaseContinueBtnClciked()
	{
		ShowScreen (MyScreen.Restore);
		OnUIButtonEvent (new UIButtonEventArgs(ButtonType.Restore));
	}

	protected void GameResumeEventListener(object sender, System.EventArgs args)
	{
		OnUIButtonEvent(new UIButtonEventArgs(ButtonType.Resume));
	}



	public void OnPauseBtnClicked()
	{
		// Decision By Game Controller
		if (GameController.IsActive == false) 
		{
			return;
		}
		if (AudioPlayerController.Instance != null) 
		{
			AudioPlayerController.Instance.PlayAudioClip (AudioClipName.ButtonClick, 0f);
		}
		ShowScreen (MyScreen.Pause);
		OnUIButtonEvent(new UIButtonEventArgs(ButtonType.Pause));
	}

	public void StartInteraction()
	{
	}
}
