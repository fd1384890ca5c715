// The start: loads the scene "Game" and turns typed commands into pointer input, the end screens' buttons and
// frames of the game. See README.md for the commands.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    const string Help = "commands: press X Y, move X Y, release, wait S, continue, restart, look, quit";

    /// <summary>
    /// Parses with the invariant culture, so 1.5 reads the same under any system locale; a word
    /// that is not a number throws, and nothing here catches it.
    /// </summary>
    static float number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    public static void Main()
    {
        GameScene.Register();
        // LoadScene only marks the scene as pending; the first frame of Run builds it, and the 0.1
        // seconds, six frames, let Awake and Start run before the first command.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
        Host.Run(0.1f);
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "press":
                    // Press sets the pointer down for the next frame, so the frame run here is the
                    // one where GetMouseButtonDown is true.
                    Input.Press(number(words[1]), number(words[2]));
                    Host.Frame();
                    break;
                case "move":
                    // A drag of a quarter second, as a finger would make it.
                    var from = Input.mousePosition;
                    var to = new Vector3(number(words[1]), number(words[2]), 0);
                    // Fifteen frames of 1/60 s each; i starts at 1, so every frame moves a
                    // fifteenth further and the last one lands exactly on the target.
                    for (int i = 1; i <= 15; i++)
                    {
                        var point = Vector3.Lerp(from, to, i / 15f);
                        Input.Move(point.x, point.y);
                        Host.Frame();
                    }

                    break;
                case "release":
                    Input.Release();
                    Host.Frame();
                    break;
                case "wait":
                    // Runs S times 60 frames, rounded: wait 1 runs 60 frames and wait 0.1 runs 6.
                    Host.Run(number(words[1]));
                    break;
                case "continue":
                    GameController.instance.continueGame();
                    Host.Run(0.1f);
                    break;
                case "restart":
                    GameController.instance.restartGame();
                    Host.Run(0.1f);
                    break;
                case "look":
                    GameScene.look();
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine(Help);
                    break;
            }
        }
    }
}
