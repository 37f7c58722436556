// Starts the battle: loads the scenes, then turns each typed line into a frame's input and prints what the screen shows.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Both scenes are built before the first Show. shownScene starts as null so that Show prints the
// first scene name.
BattleScene.Load();
string shownScene = null;
Show();

string line;
// The loop stops at end of input or at a line that reads quit after trimming.
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = words.FirstOrDefault();
    if (command == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds))
    {
        BattleScene.Wait(seconds);
    }
    else if (command == "tab")
    {
        // Keys and mouse buttons are queued on the stub Input just before the single frame that
        // follows.
        Input.keysDown.Add(KeyCode.Tab);
        Engine.Frame(BattleScene.FrameTime);
    }
    else if (command == "use" && words.Length == 2 && int.TryParse(words[1], out int number)
        && Object.FindObjectsOfType<UIHability>().ElementAtOrDefault(number - 1) is UIHability hability)
    {
        // Reached only when N, counted from 1 over FindObjectsOfType<UIHability>, names an
        // existing one. An out-of-range N gives null, so the pattern fails and the line is
        // reported as unknown.
        hability.Use();
        Engine.Frame(BattleScene.FrameTime);
    }
    else if (command == "click" && words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y))
    {
        // The stub camera's ScreenToWorldPoint returns its input, so X and Y are world
        // coordinates. For example, click 2 1 is the point of the enemy's front spot.
        Input.mousePosition = new Vector3(x, y);
        Input.mouseButtonsDown.Add(0);
        Engine.Frame(BattleScene.FrameTime);
    }
    else if (command == "rclick")
    {
        Input.mouseButtonsDown.Add(1);
        Engine.Frame(BattleScene.FrameTime);
    }
    else if (command == "ok")
    {
        ((EventPopup)PopUpSystem.MyInstance.GetPopUp("EndBattlePopUp")).Accept();
        // Accept fades the pop-up out, and its callback runs when this frame finishes the fade.
        // The lookup above throws if no EndBattlePopUp was registered.
        Engine.Frame(BattleScene.FrameTime);
    }
    else
    {
        Console.WriteLine("Unknown command: " + line + " (wait S, tab, use N, click X Y, rclick, ok, quit)");
        // Skips Show, so an unknown command prints only the message.
        continue;
    }
    Show();
}

// Texts that are not faded out, by their parent; sprites and images that are shown; bar fills; cursor, camera and scene
void Show()
{
    // A text with no CanvasGroup above it compares null with 0 and counts as shown. Texts are
    // grouped under their parent's name.
    foreach (IGrouping<Transform, TMP_Text> texts in Object.FindObjectsOfType<TMP_Text>().Where(text => text.GetComponentInParent<CanvasGroup>()?.alpha != 0).GroupBy(text => text.transform.parent))
    {
        Console.WriteLine("  " + texts.Key.name + ": " + string.Join(" | ", texts.Select(text => text.name + " " + text.text)));
    }
    // Bar sprites are left out here because the bars line reports them.
    Console.WriteLine("  sprites: " + string.Join(" | ", Object.FindObjectsOfType<SpriteRenderer>().Where(sprite => sprite.enabled && sprite.GetComponentInParent<Bar>() == null)
        .Select(sprite => sprite.name + (sprite.GetComponent<Animator>()?.GetBool("Dead") == true ? " (dead) " : " ") + sprite.transform.position)));
    Console.WriteLine("  images: " + string.Join(" | ", Object.FindObjectsOfType<Image>().Select(image => image.name + " " + image.sprite?.name + " " + image.transform.position)));
    // The fill comes from the Bar child's x scale, so 0.45 prints 45%. A white bar sprite is
    // reported as a flash.
    Console.WriteLine("  bars: " + string.Join(" | ", Object.FindObjectsOfType<Bar>().Select(bar => bar.transform.parent.name + " " + bar.name + " "
        + Math.Round(bar.transform.Find("Bar").localScale.x * 100) + "%" + (bar.GetComponentInChildren<SpriteRenderer>().color.Equals(Color.white) ? " (flash)" : ""))));
    Console.WriteLine("  cursor " + (Cursor.visible ? "shown" : "hidden") + ", camera at " + Camera.main.transform.position);
    // The scene line is printed only when the loaded scene name changes.
    if (SceneManager.loadedSceneName != shownScene)
    {
        shownScene = SceneManager.loadedSceneName;
        Console.WriteLine("  scene: " + shownScene);
    }
}
