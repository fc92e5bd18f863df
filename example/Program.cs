// The start: does the host's part only. It builds the scene, runs a frame, then plays it on typed
// commands, one a line, and prints what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Dogs.Procedural;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scene scene = new Scene();
        Engine.Frame();
        Console.WriteLine(Show(scene));
        string line;
        while (!scene.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(scene, line) ? Show(scene) : "can't read: " + line);
    }

    /// <summary>
    /// Runs one command and at least one frame; false, and nothing run, for a line it can't read.
    /// </summary>
    public static bool Run(Scene scene, string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x = 0, y = 0;
        switch (words.FirstOrDefault())
        {
            case "press" when words.Length == 2 && scene.buttons.TryGetValue(words[1], out Button button):
                // The panel blocker catches the click while it is up.
                if (!scene.menu.panelBlocker.activeSelf)
                    button.OnPointerClick(new PointerEventData());
                break;
            case "mouse" when words.Length == 3 && Number(words[1], out x) && Number(words[2], out y):
                Input.mousePosition = new Vector3(x, y, 0);
                break;
            case "click" when words.Length == 1:
                Input.PressMouseButton();
                break;
            case "poster" when words.Length == 2 && words[1] == "in":
                scene.poster.OnPointerEnter(new PointerEventData());
                break;
            case "poster" when words.Length == 2 && words[1] == "out":
                scene.poster.OnPointerExit(new PointerEventData());
                break;
            case "wait" when words.Length == 2 && Number(words[1], out x) && x >= 0:
                Engine.Run(x);
                return true;
            default:
                return false;
        }
        Engine.Frame();
        return true;
    }

    static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    public static string Show(Scene scene)
    {
        Transform camera = scene.camera.transform;
        StringBuilder screen = new StringBuilder();
        screen.AppendLine($"camera at {camera.position} yaw {camera.rotation.eulerAngles.y:F0}");
        foreach (TMP_Text text in scene.texts.Where(t => t.gameObject.activeInHierarchy))
            screen.AppendLine($"{text.gameObject.name}: {text.text.TrimEnd().Replace("\n", " / ")}");
        Animator poster = scene.poster.GetComponent<Animator>();
        screen.AppendLine($"poster Wanted={poster.GetBool("Wanted")} PosterToggle={poster.GetFloat("PosterToggle")}");
        foreach (Transform dog in scene.generator.transform)
        {
            Vector3 point = scene.ScreenPoint(dog);
            string where = point.z > 0 ? FormattableString.Invariant($"at {point.x:F0} {point.y:F0}") : "out of view";
            screen.AppendLine($"dog {where}: {string.Join(", ", Parts(dog))}");
        }
        return screen.ToString().TrimEnd();
    }

    /// <summary>
    /// The body and what hangs at its points, then the hat.
    /// </summary>
    static IEnumerable<string> Parts(Transform t) =>
        t.Cast<Transform>().SelectMany(c => c.childCount == 0 || c.GetComponent<BodyConnections>()
            ? Parts(c).Prepend(c.gameObject.name) : Parts(c));
}
