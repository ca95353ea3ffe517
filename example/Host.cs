/*
 * The Unity player's part: starts the game at scene 0 (or the Demo scene), runs frames of game
 * time and turns typed commands into input: button clicks, swipes on the grid's nodes, network
 * and platform changes, and a printout of what the screen shows.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Object = UnityEngine.Object;

/// <summary>
/// Holds no state of its own: each call works on the Player and on whatever scene objects
/// FindObjectsOfType returns at that moment, so results depend on the scene the last frame left
/// loaded.
/// </summary>
public static class Host
{
    /// <summary>
    /// Returned by Run for an unknown command and for any command whose arguments fail to parse,
    /// and printed once at startup by Program.
    /// </summary>
    public const string Usage = "commands: click NAME | swipe ROW COL left|right|up|down | wait SECONDS | offline | online | platform Android|IPhonePlayer | show | quit";

    /// <summary>
    /// Player.Reset runs before Scenes.Register so the builders are registered on a fresh Player;
    /// then the scene is loaded and one frame is run before any command is read.
    /// </summary>
    public static void Start(bool demo)
    {
        Player.Reset();
        Scenes.Register();
        // With demo set this loads index 5, which SceneIndex has no name for; otherwise the
        // SplashScene value cast to its int index.
        SceneManager.LoadScene(demo ? Scenes.DemoScene : (int)SceneIndex.SplashScene);
        Player.Frame();
    }

    /// <summary>Runs one typed command and returns what it has to say, if anything.</summary>
    public static string Run(string line)
    {
        // RemoveEmptyEntries makes "  click   Play " give ["click", "Play"]; a blank or all-space
        // line gives an empty array, so FirstOrDefault yields null and the null case returns an
        // empty string.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string result = string.Empty;
        try
        {
            // Blank, wait, show and unknown commands return from inside the switch and so skip the
            // Player.Frame at the end; click, swipe, offline, online and platform break out and
            // get that one extra frame.
            switch (words.FirstOrDefault())
            {
                case null:
                    return result;
                case "click":
                    result = Click(words[1]);
                    break;
                case "swipe":
                    // For "swipe 2 3 left" this calls Swipe(2, 3, "left"); a missing word throws
                    // IndexOutOfRangeException, a non-number FormatException and an unknown
                    // direction ArgumentException, all of which the filter below turns into Usage.
                    result = Swipe(int.Parse(words[1]), int.Parse(words[2]), words[3]);
                    break;
                case "wait":
                    // Parsed with the invariant culture so "0.5" reads as half a second whatever
                    // the machine's locale; Player.Wait advances the time itself, so no extra
                    // frame follows.
                    Player.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return result;
                case "offline":
                    Application.internetReachability = NetworkReachability.NotReachable;
                    break;
                case "online":
                    Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "platform":
                    // Enum.Parse is case-sensitive here and throws ArgumentException for a name
                    // RuntimePlatform lacks, so "platform android" gets Usage back.
                    Application.platform = Enum.Parse<RuntimePlatform>(words[1]);
                    break;
                case "show":
                    return Show();
                default:
                    return Usage;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            return Usage;
        }
        // This frame lets the scene's scripts react to the click, swipe or setting change before
        // Run returns its result.
        Player.Frame();
        return result;
    }

    /// <summary>Presses the active, interactable button of that name; in the Demo scene, the GUI button of that label.</summary>
    public static string Click(string name)
    {
        // In the Demo scene the label goes to Player.GuiClick for one frame; a value still set
        // after the frame counts as a miss, and it is cleared either way so a later frame cannot
        // press it.
        if (Player.Scene == Scenes.DemoScene)
        {
            Player.GuiClick = name;
            Player.Frame();
            bool missed = Player.GuiClick != null;
            Player.GuiClick = null;
            return missed ? "no GUI button " + name : string.Empty;
        }
        // The name must match exactly and the button be interactable and enabled; where several
        // share a name, such as the Restart buttons on different game screens, the first one
        // returned that passes is pressed.
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(item => item.name == name && item.interactable && item.enabled);
        if (button == null)
        {
            return "no active button " + name;
        }
        button.onClick.Invoke();
        return string.Empty;
    }

    /// <summary>Drags the node at that row and column a tenth of the screen's width that way.</summary>
    public static string Swipe(int row, int col, string direction)
    {
        // Maps the word to a unit step in screen pixels, y growing upward: left (-1, 0), right (1,
        // 0), up (0, 1), down (0, -1); any other word leaves (0, 0) and throws, which Run answers
        // with Usage.
        int dx = direction == "left" ? -1 : direction == "right" ? 1 : 0;
        int dy = direction == "up" ? 1 : direction == "down" ? -1 : 0;
        if (dx == 0 && dy == 0)
        {
            throw new ArgumentException(direction);
        }
        // The node is found by its current row and column, not by name, so it is whichever node
        // stands there after earlier moves.
        Node node = Object.FindObjectsOfType<Node>().FirstOrDefault(item => item.CurrentRowIndex == row && item.CurrentColIndex == col);
        Camera camera = Camera.main;
        if (node == null || camera == null)
        {
            return "no touchable node at " + row + " " + col;
        }
        // orthographicSize is half the view's height in world units, so this is pixels per unit,
        // and the conversion takes the camera as centred on the world origin. On a 1080 by 1920
        // screen with size 5, scale is 192 and a node at (1, -2) starts at (732, 576).
        float scale = Screen.height / (2f * camera.orthographicSize);
        Vector3 start = new Vector3(Screen.width / 2f + node.transform.position.x * scale, Screen.height / 2f + node.transform.position.y * scale, 0f);
        Input.mousePosition = start;
        // A false answer from Player.Mouse ends the swipe here, before any drag or release is
        // sent.
        if (!Player.Mouse(node.gameObject, "OnMouseDown"))
        {
            return "no touchable node at " + row + " " + col;
        }
        Player.Frame();
        // A tenth of the width, 108 pixels on a 1080-wide screen; a left swipe from (732, 576)
        // ends at (624, 576).
        float reach = Screen.width / 10f;
        Input.mousePosition = new Vector3(start.x + dx * reach, start.y + dy * reach, 0f);
        Player.Mouse(node.gameObject, "OnMouseDrag");
        Player.Frame();
        // Press, frame, drag, frame, release: the release gets no frame here because Run runs one
        // after Swipe returns.
        Player.Mouse(node.gameObject, "OnMouseUp");
        return string.Empty;
    }

    /// <summary>
    /// Reads the screen without running a frame; each section appears once per matching object and
    /// is left out when the scene has none.
    /// </summary>
    public static string Show()
    {
        var text = new StringBuilder();
        text.AppendLine("scene: " + (Player.Scene == Scenes.DemoScene ? "Demo" : ((SceneIndex)Player.Scene).ToString()));
        foreach (UIController ui in Object.FindObjectsOfType<UIController>())
        {
            ShowGame(text, ui);
        }
        foreach (IndivitualLevel level in Object.FindObjectsOfType<IndivitualLevel>())
        {
            // A star counts when its colour equals StarColorChange.Achived, which Scenes sets to
            // (1, 0.8, 0).
            int stars = new[] { level.Star1, level.Star2, level.Star3 }.Count(star => star.color.Equals(level.StarColorChange.Achived));
            // A shown locked panel wins, then an enabled first star gives the star count, else the
            // level is only open.
            text.AppendLine(level.name + ": " + (level.LockedPanel.activeSelf ? "locked" : level.Star1.enabled ? stars + " stars" : "open"));
        }
        foreach (ScrollSnap snap in Object.FindObjectsOfType<ScrollSnap>())
        {
            // CurrentPage is shifted by one for display, so page 0 of the three pages Scenes
            // builds reads as "page: 1 of 3".
            text.AppendLine("page: " + (snap.CurrentPage + 1) + " of " + snap.PageCount);
        }
        foreach (AudioButton sound in Object.FindObjectsOfType<AudioButton>())
        {
            // Compares sprite objects, which matches because Scenes hands out one cached Sprite
            // per name.
            text.AppendLine("sound: " + (sound.CurrentIcon.sprite == sound.DeActiveRef ? "off" : "on"));
        }
        foreach (Demo demo in Object.FindObjectsOfType<Demo>())
        {
            text.AppendLine("label: " + demo.Label.text + "\nGUI buttons: Next Prev Restart");
        }
        foreach (InAppMsg message in Object.FindObjectsOfType<InAppMsg>())
        {
            text.AppendLine("message: " + message.Heading.text);
        }
        // Names of interactable buttons, each listed once even when several screens share it;
        // unlike Click this does not check enabled.
        text.Append("buttons: " + string.Join(" ", Object.FindObjectsOfType<Button>().Where(button => button.interactable).Select(button => button.name).Distinct()));
        return text.ToString();
    }

    private static void ShowGame(StringBuilder text, UIController ui)
    {
        text.AppendLine("screen: " + (ui.CurrentScreen == null ? "none" : ui.CurrentScreen.name));
        // The level index prints one-based; only in Timmer mode is the remaining time added,
        // floored at zero and given to one decimal with a point, so 12.34 left prints 12.3.
        text.AppendLine("level " + (CurrentLevel.LevelIndex + 1) + ": " + CurrentLevel.GamePlayMode + ", " + CurrentLevel.DifficultyLevel + ", target " + CurrentLevel.TargetType
            + ", moves " + CurrentLevel.PlayCount + " of " + CurrentLevel.TargetCount
            + (CurrentLevel.GamePlayMode == GamePlayMode.Timmer ? ", time left " + Math.Max(0f, CurrentLevel.TargetTime - CurrentLevel.PlayTime).ToString("0.0", CultureInfo.InvariantCulture) : string.Empty));
        Node[] nodes = Object.FindObjectsOfType<Node>();
        // One line per row from 0 to RowCount - 1 with nodes sorted by column; each cell is the
        // node type plus its indicator count when above zero, padded to seven characters, trailing
        // spaces trimmed.
        for (int row = 0; row < CurrentLevel.RowCount; row++)
        {
            text.AppendLine("  " + string.Join(" ", nodes.Where(node => node.CurrentRowIndex == row).OrderBy(node => node.CurrentColIndex)
                .Select(node => (node.CurrentNodeType + (node.GetIndicatorCount() > 0 ? node.GetIndicatorCount().ToString() : string.Empty)).PadRight(7))).TrimEnd());
        }
        foreach (AdReflectBtn button in Object.FindObjectsOfType<AdReflectBtn>())
        {
            AdReflectCounter badge = button.AdReflectCounter;
            // Checked in order: a non-interactable button is disabled; a hidden counter or shown
            // tick is free; a shown ad icon is ad; otherwise the counter's text.
            text.AppendLine(button.name + ": " + (!button.GetComponent<Button>().interactable ? "disabled" : !badge.gameObject.activeSelf || badge.TickIcon.activeSelf ? "free" : badge.AddIcon.activeSelf ? "ad" : badge.CounterText.text));
        }
        foreach (FailerScreenController failer in Object.FindObjectsOfType<FailerScreenController>())
        {
            text.AppendLine("reason: " + failer.FailerText.text);
        }
        foreach (SuccessScreenController success in Object.FindObjectsOfType<SuccessScreenController>())
        {
            // Counts stars whose sprite is the success screen's WinStar object.
            text.AppendLine("stars: " + new[] { success.Star1, success.Star2, success.Star3 }.Count(star => star.sprite == success.WinStar));
        }
    }
}
