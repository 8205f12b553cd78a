// The host's loop: starts on the Menu, then runs frames from typed commands, one a line, until
// input ends or the application quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        // LoadScene only records the Menu as pending; the scene has to be built here, before the
        // first command reaches Scenes.Buttons.
        Host.LoadPending();
        string line;
        // isQuitting is tested before each read, so no line after "exit" is read or run.
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Invariant parsing accepts "0.5" under any locale; a word that is not a number
            // becomes NaN, and that rules the line out as a movement command.
            float[] numbers = words.Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
            if (words.Length == 3 && !numbers.Any(float.IsNaN))
            {
                Input.SetAxis("Horizontal", numbers[0]);
                Input.SetAxis("Vertical", numbers[1]);
                // Seconds become frames at 60 a second, rounded: "1 0 0.5" runs 30 frames.
                for (int i = 0; i < Math.Round(numbers[2] * 60); i++)
                    Host.Frame();
                Console.WriteLine(Scenes.State());
            }
            else if (words.Length == 2 && words[0] == "open")
                Scenes.Buttons.GetComponent<ButtonScripts>().openScene(words[1]);
            else if (words.Length == 1 && words[0] == "exit")
                Scenes.Buttons.GetComponent<ButtonScripts>().exitApp();
            else
                Console.WriteLine("usage: H V S (hold the Horizontal and Vertical axes at H and V for S seconds) | open NAME | exit");
        }
    }
}
