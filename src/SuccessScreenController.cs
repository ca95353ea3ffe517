/*
 * Level-complete screen. It resets all three stars, then lights them according to the level's
 * saved star status and plays the success sound.
 */
using UnityEngine;
using UnityEngine.UI;
public class SuccessScreenController :UIScreenController 
{
	public Sprite DefaultStar;
	public Sprite WinStar;
	public Image Star1;
	public Image Star2;
	public Image Star3;
	public LevelCounter LevelCounter;
	
	public override void Show()
	{
		base.Show ();
		// The stars are reset first so a screen reused from an earlier level shows no leftover
		// stars.
		Star1.sprite = DefaultStar;
		Star2.sprite = DefaultStar;
		Star3.sprite = DefaultStar;
		LevelCounter.Refresh ();
		// A status other than Star1 to Star3 leaves all three stars unlit.
		switch (PlayerPrefData.GetLevelStatus (CurrentLevel.LevelIndex)) 
		{
			case LevelStatus.Star1: Star1.sprite = WinStar; break;
			case LevelStatus.Star2: Star1.sprite = WinStar; Star2.sprite = WinStar; break;
			case LevelStatus.Star3: Star1.sprite = WinStar; Star2.sprite = WinStar; Star3.sprite = WinStar; break;
		}
		if(AudioPlayerController.Instance!=null)
			AudioPlayerController.Instance.PlayAudioClip(AudioClipName.LevelSuccess,0.2f);
	}
}
