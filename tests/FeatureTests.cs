/*
 * One test for each thing the game does, each through the game as the example host starts and
 * drives it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test seeds PlayerPrefs where it needs saved progress, starts the game through Host, drives
/// it with text commands through Run, and reads results back through Shown, Grid, Find and Played.
/// Static event handlers and a swapped purchasing store are undone in finally blocks, so a failing
/// assertion cannot leak them into the next test.
/// </summary>
public class FeatureTests : GameTest
{
    [Fact]
    public void LaunchSeedsProgressKeepsTheServicesAndGoesHome()
    {
        // Level 3 is seeded with two stars and one skip before launch. The assertions then expect
        // launch to keep these values while setting level 1 to unlocked and the hint count to 3.
        PlayerPrefs.SetInt("LevelStatus_2", (int)LevelStatus.Star2);
        PlayerPrefs.SetInt("SkipCount", 1);
        Host.Start(false);
        Run("wait 2");
        Assert.Equal("HomeScene", Shown("scene"));
        Assert.Equal(LevelStatus.UnLocked, PlayerPrefData.GetLevelStatus(0));
        Assert.Equal(LevelStatus.Star2, PlayerPrefData.GetLevelStatus(2));
        Assert.Equal(1, PlayerPrefData.GetSkipCount());
        Assert.Equal(3, PlayerPrefData.GetHintCount());
        // Both services must exist after HomeScene loads, and the background music must already be
        // playing.
        Assert.True(AudioPlayerController.Instance != null && AdControler.Instance != null);
        Assert.Contains(AudioPlayerController.Instance.PlayingAudioSourceList, source => source.AudioClipInfo.AudioClipName == AudioClipName.BGMusic && source.AudioSource.isPlaying);
    }

    [Fact]
    public void HomePlaysTheClickLoadsLevelSelectionAndKeepsTheSoundChoice()
    {
        Host.Start(false);
        Run("wait 2", "click Sound");
        Assert.Equal("off", Shown("sound"));
        Assert.True(AudioPlayerController.Instance.PlayingAudioSourceList.All(source => source.AudioSource.mute));
        // A second Host.Start launches again, so the sound being off afterwards shows the choice
        // was saved rather than held in memory.
        Host.Start(false);
        Run("wait 2");
        Assert.Equal("off", Shown("sound"));
        // The second Sound click turns sound back on before Play, so IsSoundMute reads False and
        // the button click can be heard.
        Run("click Sound", "click Play");
        Assert.Equal(BoolValue.False, AudioPlayerController.Instance.IsSoundMute());
        Assert.True(Played(AudioClipName.ButtonClick));
        Assert.Equal("LevelSelectionScene", Shown("scene"));
    }

    [Fact]
    public void LevelButtonsShowSavedProgressAndTheFirstPickGoesToTheTutorial()
    {
        PlayerPrefs.SetInt("LevelStatus_0", (int)LevelStatus.Star2);
        PlayerPrefs.SetInt("LevelStatus_1", (int)LevelStatus.UnLocked);
        Host.Start(false);
        Run("wait 2", "click Play", "wait 0.5");
        // Level1 was seeded with Star2 and Level2 with UnLocked, and Level3 was not seeded, which
        // gives "2 stars", "open" and "locked".
        Assert.Equal(new[] { "2 stars", "open", "locked" }, new[] { Shown("Level1"), Shown("Level2"), Shown("Level3") });
        // The locked level must answer the click with some text, and the following Level2 pick
        // shows that selection is still on screen.
        Assert.NotEqual(string.Empty, Host.Run("click Level3"));
        Run("click Level2", "wait 0.5");
        Assert.Equal("TutorialScene", Shown("scene"));
        // The selection scene is loaded directly to leave the tutorial, so the second pick can be
        // checked on its own.
        SceneManager.LoadScene((int)SceneIndex.LevelSelectionScene);
        Run("wait 0.1", "click Level1", "wait 0.5");
        Assert.Equal("GameScene", Shown("scene"));
        // LevelIndex is zero-based, so Level1 maps to 0.
        Assert.Equal(0, CurrentLevel.LevelIndex);
    }

    [Fact]
    public void TutorialPagesStopAtTheEndsAndPlayLoadsTheGame()
    {
        Host.Start(false);
        // The tutorial starts on page 1 of 3. The first two Next clicks reach page 3, and the
        // third stays there because ScrollSnap will not pass PageCount - 1.
        Run("wait 2", "click Play", "wait 0.5", "click Level1", "wait 0.5", "click Next", "click Next", "click Next");
        Assert.Equal("3 of 3", Shown("page"));
        Run("click Previous");
        Assert.Equal("2 of 3", Shown("page"));
        Run("click Play");
        Assert.Equal("GameScene", Shown("scene"));
    }

    [Fact]
    public void LevelStartLaysOutTheGridInTheNodeSizeThatFits()
    {
        // Level 6 is index 5 in PlayerPrefs, so unlocking index 5 is what lets PlayLevel(6) reach
        // it.
        PlayerPrefs.SetInt("LevelStatus_5", (int)LevelStatus.UnLocked);
        PlayLevel(6);
        Assert.Equal("HUD", Shown("screen"));
        // "Timmer" is matched as spelled in the game's level description.
        Assert.StartsWith("Timmer, Hard, target Red, moves 0 of 6, time left", Shown("level 6"));
        Assert.Equal(6, Grid().Length);
        Assert.Equal("Red2    Blue    Blue    Blue    Green   Green", Grid()[0]);
        // These two values are checked exactly, so any change to grid sizing or timing for this
        // six-row level shows up here.
        Assert.Equal(1.05f, CurrentLevel.NodeWidth);
        Assert.Equal(10.5f, CurrentLevel.TargetTime);
        // A Timmer level must show the timer and hide the move counter.
        Assert.True(Find<TimmerController>().Timmer.gameObject.activeSelf);
        Assert.False(Find<CounterController>().Counter.gameObject.activeSelf);
        Assert.True(Played(AudioClipName.GameStart));
    }

    [Fact]
    public void ASwipeMovesIntoABlankOrMergesTheNeighboursRegion()
    {
        PlayLevel(1);
        // Swiping cell 0,0 down moves Red2 into the blank below it and leaves "Red1" there.
        // Swiping cell 1,0 right then turns the neighbouring Blue region Red.
        Run("swipe 0 0 down", "wait 1");
        Assert.Equal(new[] { "Blank   Blue    Blue", "Red1    Blue    Block" }, Grid());
        Run("swipe 1 0 right", "wait 0.8");
        Assert.Equal(new[] { "Blank   Red     Red", "Red     Red     Block" }, Grid());
        // Both swipes count, so PlayCount is 2.
        Assert.Equal(2, CurrentLevel.PlayCount);
    }

    [Fact]
    public void AWinSavesStarsAndUnlocksTheNextLevelAndALossShowsItsReason()
    {
        PlayLevel(1);
        // Capture collects the log written during the run, so the analytics line can be matched
        // literally below.
        string log = Capture(() => Run("swipe 0 0 right", "wait 2"));
        Assert.Equal("Success", Shown("screen"));
        Assert.Equal("3", Shown("stars"));
        // The level counter's ones digit shows sprite "1" for level 1.
        Assert.Equal("1", Find<SuccessScreenController>().LevelCounter.Onces.sprite.name);
        Assert.Equal(LevelStatus.Star3, PlayerPrefData.GetLevelStatus(0));
        Assert.Equal(LevelStatus.UnLocked, PlayerPrefData.GetLevelStatus(1));
        Assert.True(Played(AudioClipName.LevelSuccess));
        Assert.Contains("Analytics: GameLevel_01 LevelStatus=5", log);
        // After Restart, these two swipes leave the board with no moves, so the level fails with
        // that reason.
        Run("click Restart", "wait 2.5", "swipe 0 0 down", "wait 1", "swipe 1 0 up", "wait 1");
        Assert.Equal("Failed", Shown("screen"));
        Assert.Equal("NoMoreMoves", Shown("reason"));
        Assert.True(Played(AudioClipName.LevelFailed));
    }

    [Fact]
    public void TimmerRunsOutAndCounterReachesItsTarget()
    {
        // Indices 1 and 2 are unlocked, so level 2 can be played and level 3 picked from selection
        // afterwards.
        PlayerPrefs.SetInt("LevelStatus_1", (int)LevelStatus.UnLocked);
        PlayerPrefs.SetInt("LevelStatus_2", (int)LevelStatus.UnLocked);
        PlayLevel(2);
        // Waiting 8 seconds without a move lets the level 2 timer run out.
        Run("wait 8");
        Assert.Equal("TimeOut", Shown("reason"));
        Run("click LevelSelection", "wait 0.5", "click Level3", "wait 2.5");
        Assert.StartsWith("Counter, Medium, target Blue, moves 0 of 6", Shown("level 3"));
        // Five alternating swipes must leave the game on the HUD, because the counter target is
        // not met yet. The next swipe meets it.
        Run("swipe 0 0 right", "wait 0.5", "swipe 0 1 left", "wait 0.5", "swipe 0 0 right", "wait 0.5", "swipe 0 1 left", "wait 0.5", "swipe 0 0 right", "wait 0.5");
        Assert.Equal("HUD", Shown("screen"));
        Run("swipe 2 1 up", "wait 1.5");
        Assert.Equal("CounterComplete", Shown("reason"));
    }

    [Fact]
    public void HintModeTakesOnlyTheSolutionsMoveAndAutoHintPlaysIt()
    {
        PlayLevel(1);
        // After Hint, the screen goes to AutoPlay and the level description starts with
        // "Automatic".
        Run("click Hint", "wait 2.5");
        Assert.Equal("AutoPlay", Shown("screen"));
        Assert.StartsWith("Automatic", Shown("level 1"));
        Assert.NotNull(Find<Hint>());
        Run("swipe 0 0 down", "wait 1");
        // In hint mode, a swipe that is not the solution's move does not count, so PlayCount stays
        // 0.
        Assert.Equal(0, CurrentLevel.PlayCount);
        Run("click AutoHint", "wait 2");
        Assert.Equal("Success", Shown("screen"));
        // A level won by AutoHint is saved as Star0, not with earned stars.
        Assert.Equal(LevelStatus.Star0, PlayerPrefData.GetLevelStatus(0));
    }

    [Fact]
    public void PauseRestartNextAndTheLevelSelectionScreen()
    {
        PlayLevel(1);
        Run("click Pause", "wait 0.5");
        Assert.Equal(GameStatus.Pause, CurrentLevel.GameStatus);
        // The pause screen shows the same ones-digit sprite as the success screen.
        Assert.Equal("1", Find<PauseScreenController>().LevelCounter.Onces.sprite.name);
        Run("click Info");
        Assert.Equal("1 of 3", Shown("page"));
        Run("click Close", "click Cart");
        Assert.Equal("Cart Details", Find<CartPanel>().Heading.text);
        Run("click Close", "click Close", "wait 1");
        Assert.Equal("HUD", Shown("screen"));
        Assert.Equal(GameStatus.InGame, CurrentLevel.GameStatus);
        Run("swipe 0 0 down", "wait 1", "click Pause", "wait 0.5", "click Restart", "wait 2.5");
        // Restart restores the starting layout, undoing the earlier swipe.
        Assert.Equal("Red2    Blue    Blue", Grid()[0]);
        Run("swipe 0 0 right", "wait 2", "click Next", "wait 2.5");
        Assert.StartsWith("Timmer", Shown("level 2"));
        Run("click Pause", "wait 0.5", "click LevelSelection", "wait 0.5");
        Assert.Equal("LevelSelection", Shown("screen"));
        // Level1 now shows three stars from the win, and Level2 is open because that win unlocked
        // it.
        Assert.Equal(new[] { "3 stars", "open", "locked" }, new[] { Shown("Level1"), Shown("Level2"), Shown("Level3") });
        Run("click Level1", "wait 2.5");
        Assert.Equal("HUD", Shown("screen"));
        Assert.StartsWith("Default", Shown("level 1"));
    }

    [Fact]
    public void SkipIsFreeThenPaidByCountThenByAnAdWithItsReward()
    {
        PlayerPrefs.SetInt("LevelStatus_1", (int)LevelStatus.UnLocked);
        PlayerPrefs.SetInt("SkipCount", 1);
        PlayLevel(1);
        // The first skip is free, then the seeded count of 1 is spent, and at 0 the button offers
        // an ad.
        Assert.Equal("free", Shown("Skip"));
        Run("click Skip", "wait 2.5");
        Assert.NotNull(Shown("level 2"));
        Assert.Equal("1", Shown("Skip"));
        Run("click Skip", "wait 2.5");
        Assert.NotNull(Shown("level 3"));
        Assert.Equal(0, PlayerPrefData.GetSkipCount());
        Assert.Equal("ad", Shown("Skip"));
        Run("click Skip", "wait 2");
        // Watching the ad gives one skip, so the button shows "1" again, and the reflect button's
        // effect last got the "Show" trigger.
        Assert.Equal("1", Shown("Skip"));
        Assert.Equal("Show", Find<GameSceneController>().SkipAdReflectBtn.Effect.lastTrigger);
        // DEBUGSKIPLEVEL is called directly and must unlock index 3 and open level 4.
        Find<GameSceneController>().DEBUGSKIPLEVEL();
        Assert.Equal(LevelStatus.UnLocked, PlayerPrefData.GetLevelStatus(3));
        Assert.NotNull(Shown("level 4"));
    }

    [Fact]
    public void HintIsDisabledWithoutAnAdThenPaidByAVideoThenByCountAndFreeWithStars()
    {
        PlayerPrefs.SetInt("LevelStatus_0", (int)LevelStatus.Star1);
        PlayerPrefs.SetInt("LevelStatus_1", (int)LevelStatus.UnLocked);
        PlayerPrefs.SetInt("HintCount", 0);
        Host.Start(false);
        // The game goes offline just before Play, so no ad can load and Hint shows as disabled.
        Run("wait 2", "click Play", "wait 0.5", "click Level2", "wait 0.5", "offline", "click Play", "wait 2.5");
        Assert.Equal("disabled", Shown("Hint"));
        Run("online", "click Pause", "wait 0.5", "click Restart", "wait 2.5");
        Assert.Equal("ad", Shown("Hint"));
        Run("click Hint", "wait 1.5");
        // The video reward shows "2" on the Hint button. The next click spends one hint, leaving 1
        // in PlayerPrefs, and starts AutoPlay.
        Assert.Equal("2", Shown("Hint"));
        Run("click Hint", "wait 2.5");
        Assert.Equal(1, PlayerPrefData.GetHintCount());
        Assert.Equal("AutoPlay", Shown("screen"));
        Run("click Restart", "wait 2.5", "click Pause", "wait 0.5", "click LevelSelection", "wait 0.5", "click Level1", "wait 2.5");
        // Level1 was seeded with Star1, so its hint is free and the click below leaves the count
        // at 1.
        Assert.Equal("free", Shown("Hint"));
        Run("click Hint", "wait 2.5");
        Assert.Equal(1, PlayerPrefData.GetHintCount());
        Assert.StartsWith("Automatic", Shown("level 1"));
    }

    [Fact]
    public void BannerRecoversFromAFailureOnceOnlineAndALoadedAdRefreshesTheButtons()
    {
        Host.Start(false);
        // Going offline after Play stops the banner. Going online and waiting 5 seconds must bring
        // back both the banner and a loaded interstitial.
        Run("wait 2", "click Play", "wait 0.5", "click Level1", "wait 0.5", "click Play", "wait 0.1", "offline", "wait 1");
        Assert.False(AdControler.IsBannerAdShowing);
        Run("online", "wait 5");
        Assert.True(AdControler.IsBannerAdShowing);
        Assert.True(AdControler.Instance.IsInterstitialAddsLoaded());
        // With the banner showing, the top bar sits 100 units down.
        Assert.Equal(-100f, Find<HUDTopBar>().HUDTop.anchoredPosition.y);

        // A skip count of 0 makes the Skip button offer an ad.
        PlayerPrefs.SetInt("SkipCount", 0);
        int loads = 0;
        var viewed = new List<(AdType, ViewedStatus)>();
        EventHandler<AdLoadedEventArgs> loaded = (sender, args) => loads++;
        EventHandler<AdViewedEventArgs> closed = (sender, args) => viewed.Add((args.CurrentAddType, args.CurrentViewedStatus));
        AdControler.AdLoaded += loaded;
        AdControler.AdViewed += closed;
        try
        {
            TutorialSceneControlroller.UserByPassTutorial = false;
            PlayLevel(1);
            // Entering the level loads one ad. Closing the full-screen ad triggers a second load,
            // so an interstitial is ready again.
            Assert.Equal(1, loads);
            Assert.Equal("ad", Shown("Skip"));
            Run("click Skip", "wait 2");
            Assert.Equal(new[] { (AdType.FullScreen, ViewedStatus.Closed) }, viewed);
            Assert.Equal(2, loads);
            Assert.True(AdControler.Instance.IsInterstitialAddsLoaded());
        }
        finally
        {
            AdControler.AdLoaded -= loaded;
            AdControler.AdViewed -= closed;
        }
    }

    [Fact]
    public void BuyIsAnsweredUnpaidOrRefusedOfflineAndRestoreFindsNothing()
    {
        PlayLevel(1);
        Run("click Pause", "wait 0.5", "click Cart", "click Buy", "wait 1.2");
        Assert.Equal("HUD", Shown("screen"));
        Assert.Equal(GameVersion.Free, PlayerPrefData.GetGameVersion());
        Run("offline", "click Pause", "wait 0.5", "click Cart", "click Buy");
        Assert.Equal(" Network Failer", Shown("message"));
        Run("wait 1.2");
        Assert.Equal("HUD", Shown("screen"));
        Run("online", "platform IPhonePlayer", "click Pause", "wait 0.5", "click Cart", "click Restore", "wait 0.3");
        Assert.Equal("Nothing To Restore", Shown("message"));
        Run("wait 1");
        Assert.Equal(GameStatus.InGame, CurrentLevel.GameStatus);
    }

    /// <summary>
    /// Counts each purchase and reports it as paid straight away by calling ProcessPurchase with
    /// the product.
    /// </summary>
    private class PaidStore : IStore
    {
        public int Purchases;

        public void Purchase(Product product, IStoreListener listener)
        {
            Purchases++;
            listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }
    }

    [Fact]
    public void APaidPurchaseMakesTheGameProOnce()
    {
        StandardPurchasingModule module = StandardPurchasingModule.Instance();
        IStore unpaid = module.Store;
        var store = new PaidStore();
        // The module's store is swapped for this test only and restored in finally, so later tests
        // get the unpaid store back.
        module.Store = store;
        try
        {
            PlayLevel(1);
            Run("click Pause", "wait 0.5", "click Cart", "click Buy", "wait 2.5");
            Assert.Equal(GameVersion.Pro, PlayerPrefData.GetGameVersion());
            Assert.False(AdControler.IsBannerAdShowing);
            Assert.False(AdControler.Instance.IsInterstitialAddsLoaded());
            // Pro removes the banner and interstitial and makes both Skip and Hint free.
            Assert.Equal(new[] { "free", "free" }, new[] { Shown("Skip"), Shown("Hint") });
            Find<InAppPurchaseController>().PurchaseProduct(InAppProductName.Pro);
            // A second Pro purchase request must not reach the store, so the count stays at 1.
            Assert.Equal(1, store.Purchases);
            Run("click Pause", "wait 0.5", "click LevelSelection", "wait 0.5");
            // Pro opens Level6 even though no progress toward it was saved.
            Assert.Equal("open", Shown("Level6"));
        }
        finally
        {
            module.Store = unpaid;
        }
    }

    [Fact]
    public void ShareAndThePromoteScreenPostOnFacebookAndOfflineIsRefused()
    {
        var results = new List<FBRequestStatusLog>();
        Action<FBRequestType, FBRequestStatus, FBRequestStatusLog> listener = (type, status, log) => results.Add(log);
        // The listener is subscribed to a static event, so it is removed in finally whatever the
        // assertions do.
        FacebookController.FBPostResultEvent += listener;
        try
        {
            PlayLevel(1);
            // The promote screen is shown directly because no command in this test reaches it.
            Find<UIController>().ShowScreen(MyScreen.FBGamePromote);
            string log = Capture(() => Run("wait 0.5", "click Continue", "wait 0.5"));
            Assert.Equal(FBRequestStatusLog.FBShareSuccess, results.Last());
            Assert.Contains("Facebook: post https://facebook.com/examplestudio \"Merge Puzzle\"", log);
            Assert.Contains("https://example.com/mergepuzzle/share.png", log);
            Run("click Cancel", "wait 0.5");
            Assert.Equal("HUD", Shown("screen"));
            Run("swipe 0 0 right", "wait 2", "click Share", "wait 0.5");
            // Sharing after the win must give a second success on top of the promote screen's
            // post.
            Assert.Equal(2, results.Count(result => result == FBRequestStatusLog.FBShareSuccess));
            Run("offline", "click Share");
            // Offline, the share must be refused with NoInternetConnection.
            Assert.Equal(FBRequestStatusLog.NoInternetConnection, results.Last());
        }
        finally
        {
            FacebookController.FBPostResultEvent -= listener;
        }
    }

    [Fact]
    public void NamedClipsPlayFromAPoolLoopStopAndMute()
    {
        Host.Start(false);
        Run("wait 2");
        AudioPlayerController audio = AudioPlayerController.Instance;
        // Two ButtonClick plays plus the background music make three playing sources.
        audio.PlayAudioClip(AudioClipName.ButtonClick);
        audio.PlayAudioClip(AudioClipName.ButtonClick);
        Assert.Equal(3, audio.PlayingAudioSourceList.Count);
        Run("wait 11");
        audio.PlayAudioClip(AudioClipName.LevelFailed);
        // After 11 seconds both clicks have finished, so LevelFailed plus the music make two
        // sources. The child count staying at 3 expects finished sources to be reused instead of a
        // fourth being made.
        Assert.Equal(2, audio.PlayingAudioSourceList.Count);
        Assert.True(Played(AudioClipName.BGMusic));
        Assert.Equal(3, audio.transform.childCount);
        audio.MuteAudio();
        audio.PlayAudioClip(AudioClipName.NodeMovement);
        // A clip started while muted must start muted too.
        Assert.True(audio.PlayingAudioSourceList.All(source => source.AudioSource.mute));
        Assert.Equal(BoolValue.True, audio.IsSoundMute());
        audio.UnMuteAudio();
        Assert.True(audio.PlayingAudioSourceList.All(source => !source.AudioSource.mute));
        audio.StopAudioClip(AudioClipName.BGMusic);
        Assert.False(Played(AudioClipName.BGMusic));
        audio.StopAllAudioClip();
        Assert.Empty(audio.PlayingAudioSourceList);
    }

    [Fact]
    public void DemoStepsOneNodeThroughTheMergeShapes()
    {
        // Passing true starts the demo instead of the game.
        Host.Start(true);
        Run("click Next");
        Assert.Equal("Top", Shown("label"));
        // Two Prev clicks and then Restart must bring the demo back to "None", whatever position
        // Prev reaches.
        Run("click Prev", "click Prev", "click Restart");
        Assert.Equal("None", Shown("label"));
        for (int step = 0; step < 16; step++)
        {
            Run("click Next");
        }
        Assert.Equal("TopBottomLeftRight", Shown("label"));
        Assert.Equal("TriRect", Find<Demo>().CurrentNode.LeftCell.MainSpriteMask.sprite.name);
        // The final step checks both the left cell's mask sprite and the last animator trigger.
        Assert.Equal("Activate", Find<Demo>().CurrentAnimator.lastTrigger);
    }

    [Fact]
    public void LeaderboardKeepsTheBestScoreOfEachBoard()
    {
        string log = Capture(() =>
        {
            LeaderboardController.AuthenticateToGameCenter();
            LeaderboardController.ReportScore(120, "stars");
            LeaderboardController.ReportScore(80, "stars");
            LeaderboardController.ShowLeaderboard();
        });
        Assert.Contains("Game Center Authenticate : True", log);
        Assert.Contains("  stars: 120", log);
    }
}
