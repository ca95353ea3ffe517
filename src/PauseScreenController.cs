/*
 * Controls the pause screen and switches between three sub-panels: main, info and cart.
 * CurrentSubPanel records which one is active, and Refresh shows only that panel and hides the
 * other two. The close button steps back from info or cart to the main panel, and from the main
 * panel it raises GameResumeEvent. Show always starts at the main panel.
 */
using System;
public class PauseScreenController :UIScreenController 
{
	public event EventHandler<EventArgs> GameResumeEvent;
    protected void OnGameResumeEvent(EventArgs args)
    {
        if (GameResumeEvent != null)
            GameResumeEvent(this, args);
    }
	
	public PauseMainPanel PauseMainPanel;
	
	public InfoPanel InfoPannel;
	
	public CartPanel CartPanel;
	
	public LevelCounter LevelCounter;
	
	private PauseScreenSubPanel CurrentSubPanel;
	
	public override void Show()
	{
		base.Show ();
		LevelCounter.Refresh ();
		// Resetting here means reopening the pause screen never resumes on the info or cart panel.
		CurrentSubPanel = PauseScreenSubPanel.PauseMainPanel;
		Refresh ();
		UnityEngine.Debug.Log ("Pause Screen Refresh Overide");
	}
	
	/// <summary>
	/// The click sound plays only when an audio controller instance exists.
	/// </summary>
	public void InfoBtnClikced()
	{
		if(AudioPlayerController.Instance!=null)
			AudioPlayerController.Instance.PlayAudioClip(AudioClipName.ButtonClick,0);
		CurrentSubPanel = PauseScreenSubPanel.InfoPanel;
		Refresh ();
	}

	public void InAppPurchaseBtnClicked()
	{
		if(AudioPlayerController.Instance!=null)
			AudioPlayerController.Instance.PlayAudioClip(AudioClipName.ButtonClick,0);
		CurrentSubPanel = PauseScreenSubPanel.CartPanel;
		// Sets the panels directly instead of calling Refresh, with the same visible result for
		// CartPanel.
		PauseMainPanel.Hide ();
		InfoPannel.Hide ();
		CartPanel.Show ();
	}
	
	public void CloseBtnClicked()
	{
		if(AudioPlayerController.Instance!=null)
			AudioPlayerController.Instance.PlayAudioClip(AudioClipName.ButtonClick,0);
		switch(CurrentSubPanel)
		{
			case PauseScreenSubPanel.InfoPanel:
					CurrentSubPanel = PauseScreenSubPanel.PauseMainPanel;
					Refresh ();
			break;
			case PauseScreenSubPanel.CartPanel:
				CurrentSubPanel = PauseScreenSubPanel.PauseMainPanel;
				Refresh ();
			break;
			case PauseScreenSubPanel.PauseMainPanel:
				// Closing from the main panel leaves the screen's visibility to the
				// GameResumeEvent subscribers.
				OnGameResumeEvent(new EventArgs());
			break;
		}
	}
	
	public override void Refresh ()
	{
		switch(CurrentSubPanel)
		{
			case PauseScreenSubPanel.PauseMainPanel:
					PauseMainPanel.Show ();
					InfoPannel.Hide ();
					CartPanel.Hide ();
			break;
			case PauseScreenSubPanel.InfoPanel:
					PauseMainPanel.Hide ();
					InfoPannel.Show ();
					CartPanel.Hide ();
			break;
			case PauseScreenSubPanel.CartPanel:
					PauseMainPanel.Hide ();
					InfoPannel.Hide ();
					CartPanel.Show ();
			break;
		}
	}
}
