#pragma warning disable 1591
public enum AdReflectType
{
    Skip,Hint
}

public enum BoolValue
{
    /// <summary>
    /// Explicit values make an int cast give 1 for True and 0 for False, and casting 0 gives False.
    /// </summary>
    True = 1,
    False = 0
}

[System.Serializable]
public enum NodeType
{
    /// <summary>
    /// Blank is 0, so a default or zeroed NodeType is Blank.
    /// </summary>
    Blank,
    Red,
    Green,
    Blue,
    Yellow,
    Pink,
    Block,
}

[System.Serializable]
public enum NodeVarient
{
    /// <summary>
    /// Numbering starts at 1, so NodeVarient7 is 7 and default(NodeVarient), which is 0, matches no
    /// member.
    /// </summary>
    NodeVarient1 = 1,
    NodeVarient2,
    NodeVarient3,
    NodeVarient4,
    NodeVarient5,
    NodeVarient6,
    NodeVarient7
}

[System.Serializable]
public enum SubNodeType
{
    /// <summary>
    /// Each value equals the number in its name, from Zero as 0 to Ten as 10.
    /// </summary>
    Zero,
    One,
    Two,
    Three,
    Four,
    Five,
    Six,
    Seven,
    Eight,
    Nine,
    Ten
}

[System.Serializable]
public enum DifficultyLevel
{
    Trainy,
    Simple,
    Medium,
    Hard,
    Extreme
}

[System.Serializable]
public enum GamePlayMode
{
    Default,
    Timmer,
    Counter,
    Automatic
}

public enum LevelStatus
{
    Locked,
    UnLocked,
    /// <summary>
    /// Star0 through Star3 follow Locked and UnLocked, so StarN has the value N plus 2; for
    /// example, Star3 is 5.
    /// </summary>
    Star0,
    Star1,
    Star2,
    Star3
}

public enum MyScreen
{
    Intro,
    Info,
    HUD,
    Pause,
    Success,
    Failed,
    AutoPlay,
    FBGamePromote,
    GamePro,
    Purchase,
    Restore,
    LevelSelection

}

public enum PauseScreenSubPanel
{
    PauseMainPanel,
    InfoPanel,
    CartPanel
}

public enum GameStatus
{
    PreGame,
    InGame,
    Pause,
    Success,
    TimeOut,
    CounterComplete,
    NoMoreTargets,
    NoMovesForTargets,
    NoMoreMoves

}

[System.Serializable]
public enum InteractionType
{
    SwipeRight,SwipeLeft,SwipeTop,SwipeBottom,TouchesBegan,TouchesEnd

}

public enum ButtonType
{
    Pause,
    Resume,
    Restart,
    LevelSel,
    NextLevel,
    PrevLevel,
    Purchase,
    Restore,
    FBShare,
    FBPromoteContinue,
    FBPromoteCancel,
    GameProClosed,
    AutoHint,
    LevelSelection
}

public enum NodeMergeType
{
    /// <summary>
    /// Covers every subset of the four sides: none, four singles, six pairs, four triples and all
    /// four, sixteen members valued 0 to 15 in order. They are not bit flags and cannot be combined
    /// with bitwise OR.
    /// </summary>
    None,
    Top,
    Bottom,
    Left ,
    Right,
    TopBottom,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    LeftRight,
    TopBottomLeft,
    TopBottomRight,
    TopLeftRight,
    BottomLeftRight,
    TopBottomLeftRight
}

public enum NodeMergeLayerIndex
{
    /// <summary>
    /// Same is 0 and each PlusN has the value N.
    /// </summary>
    Same,
    PlusOne,
    PlusTwo,
    PlusThree,
    PlusFour
}

public enum NodeMergeAnimationState
{
    WidthAnimation,
    HeightAnimation,
    WidthAnimationBack,
    HeightAnimationBack
}

public enum NodeMergeMask
{
    HalfRect,
    QuardRect1,
    QuardRect2,
    TriRect,
    PartRect1,
    PartRect2
}

public enum InAppProductName
{
    Pro = 0
}

public enum InAppResult
{
    Success,
    Failer,
    InProgress,
    AlreadyPurchased,
    NothingToRestor
}

public enum InAppPurchase
{
    True,
    False
}

public enum InAppRequestType
{
    Purchase,
    Restore
}

public enum FBRequestType
{
    Init,
    Login,
    Share
}

public enum FBRequestStatus
{
    Success,
    Failed
}

public enum FBRequestStatusLog
{
    Null,
    FBInitSuccess,
    FBInitFailed,
    FBLoginSuccess,
    FBLoginNull,
    FBLoginError,
    FBLoginCanceled,
    FBLoginErrorUnKnown,
    FBShareNull,
    FBShareError,
    FBShareSuccess,
    FBShareCanceled,
    FBShareErrorUnKnown,
    NoInternetConnection
}

public enum GameVersion
{
    Free, Pro
}

public enum ViewedStatus
{
    Skipped,
    Finished,
    Failed,
    Viewed,
    Closed
}

public enum AdType
{
    Banner,
    FullScreen,
    Video1,
    Video2
}

public enum NodeCellType
{
    Common,
    TopCell,
    BottomCell,
    LeftCell,
    RightCell,
}

public enum SceneIndex
{
    SplashScene,
    HomeScene,
    LevelSelectionScene,
    GameScene,
    TutorialScene
}

public enum AudioClipName
{
    /// <summary>
    /// With the explicit values, None is 0, BGMusic 1, ButtonClick 4 and LevelSuccess 8, then
    /// LevelFailed 9, GameStart 10 and NodeMovement 11. Values 2, 3, 5, 6 and 7 have no member.
    /// </summary>
    None,
    BGMusic,
    ButtonClick = 4,
    LevelSuccess = 8,
    LevelFailed,
    GameStart,
    NodeMovement
}

public enum AudioClipType
{
    Loop,
    OneTime
}

public enum CellScaleType
{
    Width,
    Heigth,
    Both
}

#pragma warning restore 1591
