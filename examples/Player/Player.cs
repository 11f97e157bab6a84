// The host's part: turns typed commands into what a phone's screen and buttons would do, runs Unity's
// frame loop on virtual time and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Keeps the output writer and the menu manager of the scene it builds; each command line goes
/// through Execute, which acts on the scene and then lets virtual time run.
/// </summary>
public class Player
{
    /// <summary>
    /// Virtual seconds run at start-up and after every command that succeeds, except wait, so
    /// delayed animations finish before the next command or show reads the screen.
    /// </summary>
    const float secondsAfterCommand = 2f;
    readonly TextWriter output;
    public readonly MenuManager menuManager;

    public Player(TextWriter output)
    {
        this.output = output;
        // The scene is built before any frame runs; Press and Show later read the game manager and
        // screens it set up.
        menuManager = Scene.Build();
        Host.RunSeconds(secondsAfterCommand);
    }

    public static void Main()
    {
        Player player = new Player(Console.Out);
        string line;
        // Commands run one per line until standard input ends, when ReadLine returns null.
        while ((line = Console.ReadLine()) != null)
        {
            player.Execute(line);
        }
    }

    public void Execute(string line)
    {
        // Text after '#' is dropped, so "tap 1 2 # corner" splits into tap, 1 and 2; a line that
        // is only a comment yields no words and is ignored.
        int comment = line.IndexOf('#');
        string[] words = (comment >= 0 ? line.Substring(0, comment) : line).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // Show needs only its own word, tap and hold need two numbers, and every other word needs
        // one argument; an unknown word given alone is therefore reported as a missing argument,
        // not an unknown command.
        if (words.Length < (words[0] == "show" ? 1 : words[0] == "tap" || words[0] == "hold" ? 3 : 2))
        {
            output.WriteLine("missing argument: " + line);
            return;
        }
        switch (words[0])
        {
            case "press": Press(words[1], words.Length > 2 ? words[2] : null); break;
            // The key name is matched case-insensitively, and a single frame runs so the key press
            // is seen once.
            case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1], true)); Host.Frame(); break;
            case "swipe": Swipe(words[1]); break;
            case "tap": Touch(int.Parse(words[1]), int.Parse(words[2]), Host.frameTime); break;
            // Hold keeps the card pressed for 1.1 virtual seconds, while tap keeps it pressed for
            // just one frame's time.
            case "hold": Touch(int.Parse(words[1]), int.Parse(words[2]), 1.1f); break;
            // Wait returns early, so only the seconds it names pass, with no extra settling time.
            case "wait": Host.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture)); return;
            case "show": Show(); break;
            case "text": output.WriteLine(Describe(FindObject(words[1]))); break;
            default: output.WriteLine("unknown command: " + words[0]); return;
        }
        Host.RunSeconds(secondsAfterCommand);
    }

    // what a UI button's click does: the public method on the GameManager's components, with a number or a word
    void Press(string methodName, string argument)
    {
        // An argument that parses as an integer is passed as an int; anything else is passed as a
        // string. For example, "press Buy 3" looks for Buy(int), and "press Buy gold" looks for
        // Buy(string).
        object value = argument == null ? null : int.TryParse(argument, out int number) ? number : argument;
        // The first component type, in Scene's order, that has a public instance method with this
        // exact signature is called, and the search stops there.
        foreach (Type type in Scene.gameManagerComponents)
        {
            MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, value == null ? Type.EmptyTypes : new[] { value.GetType() });
            if (method == null)
            {
                continue;
            }
            try
            {
                method.Invoke(Scene.gameManager.GetComponent(type), value == null ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown inside the method is unwrapped and passed to the host. Press
                // still returns, so "no button calls" is not printed.
                Host.Report(e.InnerException);
            }
            return;
        }
        output.WriteLine("no button calls " + methodName);
    }

    void Swipe(string direction)
    {
        Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
        // Each swipe moves 400 pixels from the centre of the screen; any word other than left,
        // right or up swipes down.
        Vector2 delta = direction == "left" ? new Vector2(-400, 0) : direction == "right" ? new Vector2(400, 0)
            : direction == "up" ? new Vector2(0, 400) : new Vector2(0, -400);
        // Began, moved and ended each get their own frame, so the touch handler sees three
        // separate phases.
        Input.SetTouch(start, TouchPhase.Began);
        Host.Frame();
        Input.SetTouch(start + delta, TouchPhase.Moved);
        Host.Frame();
        Input.SetTouch(start + delta, TouchPhase.Ended);
        Host.Frame();
    }

    // a click or a long press on the card at row, column, as the card's input events call it
    void Touch(int row, int column, float seconds)
    {
        GameObject card = Cards().FirstOrDefault(c => c.GetComponent<CardGraphics>().thisCardData.row == row && c.GetComponent<CardGraphics>().thisCardData.column == column);
        if (card == null)
        {
            output.WriteLine("no card at " + row + " " + column);
            return;
        }
        ScriptToHandleMouseInput input = card.GetComponent<ScriptToHandleMouseInput>();
        // The calls follow a pointer's order: over, pressed, time passes, unpressed, off. Any
        // press-length logic in the card's input script therefore sees the chosen duration.
        input.MouseOver();
        input.MousePressed();
        Host.RunSeconds(seconds);
        input.MouseUnpressed();
        input.MouseOff();
    }

    static IEnumerable<GameObject> Cards()
    {
        // Null entries in the list are skipped, and cards are sorted by row and then by column;
        // Touch and Show both rely on this order.
        return Graphics1.cardsGameObjectList.Where(c => c != null)
            .OrderBy(c => c.GetComponent<CardGraphics>().thisCardData.row).ThenBy(c => c.GetComponent<CardGraphics>().thisCardData.column);
    }

    GameObject FindObject(string name)
    {
        // A public GameObject field of MenuManager with exactly this name takes priority. If there
        // is none, the first scene object with that name is used.
        FieldInfo field = typeof(MenuManager).GetField(name);
        if (field != null && field.FieldType == typeof(GameObject))
        {
            return (GameObject)field.GetValue(menuManager);
        }
        return Host.AllObjects.FirstOrDefault(o => o.name == name);
    }

    static string Describe(GameObject go)
    {
        if (go == null)
        {
            return "no such object";
        }
        TextMesh textMesh = go.GetComponent<TextMesh>();
        SpriteRenderer spriteRenderer = go.GetComponent<SpriteRenderer>();
        // One line per object, for example: name: active text "a\nb" sprite x. Newlines are
        // escaped so multi-line text stays on a single output line.
        return go.name + ": " + (go.activeInHierarchy ? "active" : "inactive")
            + (!string.IsNullOrEmpty(textMesh?.text) ? " text \"" + textMesh.text.Replace("\n", "\\n") + "\"" : "")
            + (spriteRenderer != null && spriteRenderer.sprite != null ? " sprite " + spriteRenderer.sprite.name : "");
    }

    public void Show()
    {
        GameObject screen = menuManager.activeScreen;
        // An active screen that is not itself active is reported as in transition.
        output.WriteLine("screen: " + (screen == null ? "none" : screen.name) + (screen != null && !screen.activeSelf ? " (in transition)" : ""));
        output.WriteLine("gold: " + menuManager.goldText.GetComponent<TextMesh>().text + "  emeralds: " + menuManager.emeraldText.GetComponent<TextMesh>().text);
        // Lists active objects whose names end in Panel or (Clone), leaving out objects tagged
        // CardObject.
        output.WriteLine("panels: " + string.Join(", ", Host.AllObjects.Where(o => o.activeInHierarchy && o.tag != "CardObject" && (o.name.EndsWith("Panel") || o.name.EndsWith("(Clone)"))).Select(o => o.name)));
        if (screen == menuManager.battleScreen)
        {
            output.WriteLine("battle gold: " + menuManager.graphics.goldTextObject.GetComponent<TextMesh>().text
                + " " + menuManager.battleMultiplierText.GetComponent<TextMesh>().text);
            // Because Cards is already sorted, the rows print top to bottom and each row lists its
            // cards left to right, separated by bars.
            foreach (IGrouping<int, GameObject> row in Cards().GroupBy(c => c.GetComponent<CardGraphics>().thisCardData.row))
            {
                output.WriteLine("  " + string.Join(" | ", row.Select(DescribeCard)));
            }
        }
    }

    // the card's picture, then its parts on show: texts and other pictures
    static string DescribeCard(GameObject card)
    {
        CardGraphics cardGraphics = card.GetComponent<CardGraphics>();
        Sprite mainSprite = cardGraphics.mainSprite.GetComponent<SpriteRenderer>().sprite;
        // GetComponentsInChildren includes the card itself. Every active part with a TextMesh,
        // other than the main sprite, shows its text, or its sprite name when the text is empty;
        // parts that have neither are dropped.
        IEnumerable<string> parts = card.GetComponentsInChildren<Transform>().Select(t => t.gameObject)
            .Where(o => o.activeInHierarchy && o != cardGraphics.mainSprite && o.GetComponent<TextMesh>() != null)
            .Select(o => o.GetComponent<TextMesh>().text != "" ? o.name + "=" + o.GetComponent<TextMesh>().text
                : o.GetComponent<SpriteRenderer>().sprite != null ? o.name + "=" + o.GetComponent<SpriteRenderer>().sprite.name : null)
            .Where(part => part != null);
        // "?" stands for a main sprite that is not set.
        return string.Join(" ", new[] { mainSprite == null ? "?" : mainSprite.name }.Concat(parts));
    }
}
