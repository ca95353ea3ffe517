/*
 * Runs one play session by wiring the game, UI, timer, purchase, level-selection and ad-button
 * events to handlers that change CurrentLevel.GameStatus and start, pause, resume or end a level.
 * Every restart, next level or level pick stops all of this component's coroutines before starting
 * StartGame again, so delayed steps from an earlier run cannot fire into the new one. Rewarded ads
 * take two steps: an ad button records its ad type and itself in RequestAdType and RequestAdBtn,
 * the ad is shown, and AdViewedListener pays hints or skips only if the viewed ad matches that
 * request. Wins and failures arrive through LevelCompleteEvent or the timer coroutine and end on
 * the Success or Failed screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Analytics;

public class GameSceneController : MonoBehaviour
{
    [Header("Settings")]
    public LevelDataSettings LevelDataSettings;
    public CommonSettings CommonSettings;

    [Header("Controller")]
    public GameController GameController;
    public LevelSelectionController LevelSelectionController;
    public UIController UIController;
    public TimmerController TimmerController;
    public CounterController CounterController;
    public InAppPurchaseController InAppPurchaseController;
    public FacebookController FacebookController;

    [Header("Others")]
    public CurrentLevel CurrentLevel;
    public TargetIndicator TargetIndicator;

    [Header("Handling Event")]
    public AdReflectBtn SkipAdReflectBtn;
    public AdReflectBtn HintAdReflectBtn;

    /// <summary>
    /// Button that asked for the pending rewarded ad, or null when no request is open;
    /// AdViewedListener reads it to choose the Hint or Skip reward and then clears it.
    /// </summary>
    AdReflectType? RequestAdBtn;
    /// <summary>
    /// Its default FullScreen is also the ad GameProClosedAction shows when no rewarded request has
    /// been made.
    /// </summary>
    AdType RequestAdType = AdType.FullScreen;

    /// <summary>
    /// Static, so these values are shared by every instance and survive this object being destroyed
    /// and created again with the scene.
    /// </summary>
    static int SuccessCount = 0; 
    static bool PopUpViewed = true;

    void Start()
    {
        // Each subscription here is removed in OnDestroy; both ad buttons share
        // ShowRewardedAdEventListener, which tells them apart by the button carried in the event
        // args.
        AdControler.AdViewed += AdViewedListener;
        UIController.UIButtonEvent += UIButtonEventListener;
        GameController.LevelCompleteEvent += LevelCompleteEventListener;
        TimmerController.TimmerCompleteEvent += TimmerCompleteEventListener;
        HintAdReflectBtn.LevelHintEvent += LevelHintEventListener;
        HintAdReflectBtn.ShowRewardedAdEvent += ShowRewardedAdEventListener;
        SkipAdReflectBtn.LevelSkipEvent += LevelSkipEventListener;
        SkipAdReflectBtn.ShowRewardedAdEvent += ShowRewardedAdEventListener;
        InAppPurchaseController.InAppPurchaseSuccess += InAppPurchaseSuccessEventListener;
        InAppPurchaseController.InAppPurchaseFailed += InAppPurchaseFailedEventListener;
        LevelSelectionController.LevelSelectedEvent += LevelSelectedEventListener;        
        CurrentLevel.DefaultMode = true;
        StartCoroutine(StartGame());
        // Derived from the screen width, so a screen 1080 pixels wide gives 43.2.
        Node.ThresholdValue = Screen.width / 25f;
        // Ads are initialised only for the free version; a Pro purchase later destroys the banner
        // and interstitial ads.
        if (PlayerPrefData.GetGameVersion() == GameVersion.Free)
        {
            AdControler.Instance.InitaliseAds();
        }
    }

    void OnDestroy()
    {
        AdControler.AdViewed -= AdViewedListener;
        UIController.UIButtonEvent -= UIButtonEventListener;
        GameController.LevelCompleteEvent -= LevelCompleteEventListener;
        TimmerController.TimmerCompleteEvent -= TimmerCompleteEventListener;
        HintAdReflectBtn.LevelHintEvent -= LevelHintEventListener;
        HintAdReflectBtn.ShowRewardedAdEvent -= ShowRewardedAdEventListener;
        SkipAdReflectBtn.LevelSkipEvent -= LevelSkipEventListener;
        SkipAdReflectBtn.ShowRewardedAdEvent -= ShowRewardedAdEventListener;
        InAppPurchaseController.InAppPurchaseSuccess -= InAppPurchaseSuccessEventListener;
        InAppPurchaseController.InAppPurchaseFailed -= InAppPurchaseFailedEventListener;
        LevelSelectionController.LevelSelectedEvent -= LevelSelectedEventListener;
    }

    protected void AdViewedListener(object sender, AdViewedEventArgs args)
    {
        // Views of an unrequested ad type and failed views are dropped and leave the request open.
        // With no request open, RequestAdType is FullScreen and RequestAdBtn is null, so a
        // full-screen view passes this check but matches no case below and pays nothing.
        if (RequestAdType != args.CurrentAddType || args.CurrentViewedStatus == ViewedStatus.Failed)
        {
            return;
        }

        switch (RequestAdBtn)
        {
            case AdReflectType.Hint:
                int HintRewardCount = 0;
                // Three chained conditionals pick the reward for the viewed type, and any other
                // type leaves 0. Example: a Video1 view gets HintValueVideo1 from the second line,
                // and the third line keeps it because the type is not Video2.
                HintRewardCount = args.CurrentAddType == AdType.FullScreen ? LevelDataSettings.HintValueScreen : HintRewardCount;
                HintRewardCount = args.CurrentAddType == AdType.Video1 ? LevelDataSettings.HintValueVideo1 : HintRewardCount;
                HintRewardCount = args.CurrentAddType == AdType.Video2 ? LevelDataSettings.HintValueVideo2 : HintRewardCount;
                PlayerPrefData.IncrementHintCount(HintRewardCount);
                HintAdReflectBtn.PlayEffect();
                HintAdReflectBtn.Refresh();
                Debug.Log("Iam here .... AdReflectType.Hint:");
                break;
            case AdReflectType.Skip:
                int SkipRewardCount = 0 ;
                // Same selection as the hint case, using the Skip values.
                SkipRewardCount = args.CurrentAddType == AdType.FullScreen ? LevelDataSettings.SkipValueScreen : SkipRewardCount;
                SkipRewardCount = args.CurrentAddType == AdType.Video1 ? LevelDataSettings.SkipValueVideo1 : SkipRewardCount;
                SkipRewardCount = args.CurrentAddType == AdType.Video2 ? LevelDataSettings.SkipValueVideo2 : SkipRewardCount;
                PlayerPrefData.IncrementSkipCount(SkipRewardCount);
                SkipAdReflectBtn.PlayEffect();
                SkipAdReflectBtn.Refresh();
                Debug.Log("Iam here .... AdReflectType.Skip: ");
                break;
        }

        // The request is paid once; an ad shown later without a new request pays nothing.
        RequestAdType = AdType.FullScreen;
        RequestAdBtn = null;
    }
   
    void PurchaseProAction()
    {
        InAppPurchaseController.PurchaseProduct(InAppProductName.Pro);
    }

    void RestoreProAction()
    {
        InAppPurchaseController.RestorePurchase();
    }

    protected void InAppPurchaseFailedEventListener(object sender, System.EventArgs args)
    {
        StartCoroutine(ResumeGame(1f));
    }

    protected void LevelSelectedEventListener(object sender, System.EventArgs args)
    {
        // Cancels any pending StartGame, ResumeGame or timeout steps so they cannot change the
        // status of the newly chosen level.
        StopAllCoroutines();
        CurrentLevel.DefaultMode = true;
        StartCoroutine(StartGame());
    }

    protected void InAppPurchaseSuccessEventListener(object sender, PurchaseResultEventArgs args)
    {
        // Other products and unsuccessful results are ignored here.
        if (args.InAppProductName == InAppProductName.Pro && args.InAppResult == InAppResult.Success)
        {
            PlayerPrefData.SetGameVersion(GameVersion.Pro);
            RestartLevelAction(true);
            AdControler.Instance.DestroyBannerAdds();
            AdControler.Instance.DestroyInterstitialAdds();
        }
    }

    protected void LevelHintEventListener(object sender, System.EventArgs args)
    {
        // A hint restarts the current level with DefaultMode false, while a skip moves on to the
        // next level.
        RestartLevelAction(false);
    }

    protected void LevelSkipEventListener(object sender, System.EventArgs args)
    {
        NextLevelAction();
    }

    protected void ShowRewardedAdEventListener(object sender, RewardedAdEventArgs args)
    {
        // The request is stored before the ad is shown so the later AdViewed event can be matched
        // against it.
        RequestAdType = args.CurrentAdTyp;
        RequestAdBtn = args.CurrentRewardedBtn;
        GameProClosedAction();
    }

    protected void TimmerCompleteEventListener(object sender, System.EventArgs args)
    {
        StartCoroutine(TimerCompleteListenerAction());
    }

    protected void UIButtonEventListener(object sender, UIButtonEventArgs args)
    {
        switch (args.CurrentBtn)
        {
            case ButtonType.Restart:
                RestartLevelAction(); break;
            case ButtonType.Resume:
                StartCoroutine(ResumeGame(0.5f)); break;
            case ButtonType.NextLevel:
                NextLevelAction(); break;
            case ButtonType.Purchase:
                PurchaseProAction(); break;
            case ButtonType.Restore:
                RestoreProAction(); break;
            case ButtonType.FBShare:
                PostToFBAction(); break;
            case ButtonType.FBPromoteContinue:
                FBPromoteContinueAction(); break;
            case ButtonType.FBPromoteCancel:
                FBPromoteCancelAction(); break;
            case ButtonType.GameProClosed:
                GameProClosedAction(); break;
            case ButtonType.LevelSelection:
                LevelSelectionController.Refresh(); break;                
            // Resume reverses both of these steps after 0.5 seconds through ResumeGame.
            case ButtonType.Pause:
                    CurrentLevel.GameStatus = GameStatus.Pause;
                    GameController.DeActivateAllNodes();
                    GameController.HideAllActiveNodes();
                break;
            case ButtonType.AutoHint:
                    GameController.PlayAutoHintAction();
                break;
            
            default: Debug.Log("************* Warning Button Event Not Assigned"); break;
        }
    }

    protected void LevelCompleteEventListener(object sender, LevelCompleteEventArgs args)
    {
        Debug.Log("LevelCompleteListener:-  " + args.CurrentGameStatus);
        // Stops a pending timeout or start sequence, so a late TimerCompleteListenerAction cannot
        // overwrite this result with TimeOut.
        StopAllCoroutines();
        CurrentLevel.GameStatus = args.CurrentGameStatus;
        CurrentLevel.UpdateLevelStatus();

        switch (args.CurrentGameStatus)
        {
            case GameStatus.Success:
                RefreshAnialystics();
                UIController.ShowScreen(MyScreen.Success);
                // SuccessCount advances unless it is a multiple of PopUpSuccessIndex while
                // PopUpViewed is false. Example with PopUpSuccessIndex 3: the first success finds
                // PopUpViewed true and moves the count from 0 to 1, then it goes to 2 and 3, and
                // at 3 the remainder is 0 with PopUpViewed false, so it stays at 3 until
                // PopUpViewed becomes true.
                if (SuccessCount % CommonSettings.PopUpSuccessIndex != 0 || PopUpViewed)
                {
                    PopUpViewed = false;
                    SuccessCount = SuccessCount + 1;
                }
                break;
            // Each listed failure status shows the Failed screen; a status with no case here
            // changes no screen.
            case GameStatus.TimeOut:
                UIController.ShowScreen(MyScreen.Failed);
                break;
            case GameStatus.NoMoreTargets:
                UIController.ShowScreen(MyScreen.Failed);
                break;
            case GameStatus.NoMovesForTargets:
                UIController.ShowScreen(MyScreen.Failed);
                break;
            case GameStatus.CounterComplete:
                UIController.ShowScreen(MyScreen.Failed);
                break;
            case GameStatus.NoMoreMoves:
                UIController.ShowScreen(MyScreen.Failed);
                break;
        }
    }

    IEnumerator TimerCompleteListenerAction()
    {
        // Polls every 0.1 seconds until GameController reports active, then waits another 0.2
        // seconds before ending the level.
        while (!GameController.IsActive)
        {
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.2f);

        // Stops the other coroutines, such as a pending ResumeGame, so none of them can set the
        // status back to InGame after the timeout.
        StopAllCoroutines();
        CurrentLevel.GameStatus = GameStatus.TimeOut;
        CurrentLevel.UpdateLevelStatus();
        GameController.DeActivateAllNodes();
        GameController.HideAllActiveNodes();
        UIController.ShowScreen(MyScreen.Failed);
    }

    /// <summary>
    /// Used by the Resume button (0.5 s), a failed purchase (1 s), the Facebook cancel (0.3 s) and
    /// GameProClosedAction (no delay).
    /// </summary>
    IEnumerator ResumeGame(float delay)
    {
        yield return new WaitForSeconds(delay);
        CurrentLevel.GameStatus = GameStatus.InGame;
        GameController.ActivateAllNodes();
        GameController.ShowAllActiveNodes();
        UIController.ShowScreen(MyScreen.HUD);
    }

    void RefreshAnialystics()
    {
        // The event name uses the one-based level number padded to two digits, so LevelIndex 0
        // gives GameLevel_01 and 9 gives GameLevel_10, while the status is read with the
        // zero-based index and sent as its integer value.
        int lvlIndex = CurrentLevel.LevelIndex + 1;
        string eventName = "GameLevel_" + lvlIndex.ToString("00");
        int eventData = (int)PlayerPrefData.GetLevelStatus(CurrentLevel.LevelIndex);

        Analytics.CustomEvent(eventName, new System.Collections.Generic.Dictionary<string, object>
           {
               { "LevelStatus" , eventData}
             }
          );
    }

    void GameProClosedAction()
    {
        // Play resumes at once while the ad is shown; a GameProClosed press with no request open
        // leaves RequestAdType at FullScreen and shows an interstitial.
        StartCoroutine(ResumeGame(0.0f));
        switch (RequestAdType)
        {
            case AdType.FullScreen:
                AdControler.Instance.ShowInterstitialAdds(); break;
            case AdType.Video1:
                AdControler.Instance.ShowVideoAdds(AdType.Video1); break;
            case AdType.Video2:
                AdControler.Instance.ShowVideoAdds(AdType.Video2); break;
        }
    }

    void PostToFBAction()
    {
        FacebookController.FBShareLink();
    }

    void FBPromoteContinueAction() {
        FacebookController.FBShareLink();
    }

    void FBPromoteCancelAction()
    {
        StartCoroutine(ResumeGame(0.30f));
    }

    public void InitsaliseGame()
    {
        // Every subsystem is reset with the level in PreGame; StartGame calls this first and only
        // later switches the level to InGame.
        CurrentLevel.GameStatus = GameStatus.PreGame;
        CurrentLevel.InitaliseLevel();
        GameController.InitsaliseGame();
        UIController.InitaliseUI();
        TargetIndicator.InitaliseIndicator();
        CounterController.InitaliseCounter();
        TimmerController.InitaliseTimmer();

        // Skipped when no audio player instance exists.
        if (AudioPlayerController.Instance != null)
        {
            AudioPlayerController.Instance.StopAudioClip(AudioClipName.GameStart);
            AudioPlayerController.Instance.PlayAudioClip(AudioClipName.GameStart, 0f);
        }
    }

    IEnumerator StartGame()
    {
        // Takes two seconds in all: setup runs at once, after one second the level goes InGame
        // with its nodes active and input enabled, and after another second the indicator stops
        // and the counter and timer start. The other callers stop all coroutines first, so two of
        // these sequences never overlap.
        InitsaliseGame();
        yield return new WaitForSeconds(1.0f);
        CurrentLevel.GameStatus = GameStatus.InGame;
        GameController.ActivateAllNodes();
        UIController.StartInteraction();
        yield return new WaitForSeconds(1.0f);
        TargetIndicator.StopIndication();
        CounterController.StartCounter();
        TimmerController.StartTimer();

        bool userPlayMode = (CurrentLevel.GamePlayMode == GamePlayMode.Default ||
                             CurrentLevel.GamePlayMode == GamePlayMode.Counter) ? true : false;
        if (SuccessCount % CommonSettings.PopUpSuccessIndex == 0 &&
                userPlayMode && !PopUpViewed &&
                SuccessCount / CommonSettings.PopUpSuccessIndex % 2 == 0)
        {
        }
    }

    void NextLevelAction()
    {
        // The index advances before the unlock, so the level just reached is the one saved as
        // UnLocked.
        CurrentLevel.LevelIndex++;
        PlayerPrefData.SetLevelStatus(LevelStatus.UnLocked, CurrentLevel.LevelIndex);
        StopAllCoroutines();
        CurrentLevel.DefaultMode = true;
        StartCoroutine(StartGame());
    }

    void RestartLevelAction(bool isDefaultMode = true)
    {
        // Only the hint path passes false; the button and Pro purchase paths use the default true.
        StopAllCoroutines();
        CurrentLevel.DefaultMode = isDefaultMode;
        StartCoroutine(StartGame());
    }

    public void DEBUGSKIPLEVEL()
    {
        // Takes the same path as a level skip.
        NextLevelAction();
    }
}
