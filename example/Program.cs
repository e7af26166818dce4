// The example plays the Unity engine's part from standard input, one command a line: tap, wait S, click.
using System;
using UnityEngine;

GameScene scene = new GameScene();
Console.WriteLine(scene.game.instructionText.text);
string line;
// Runs until standard input ends, when ReadLine gives null.
while ((line = Console.ReadLine()) != null)
{
    // Empty entries are dropped, so leading, trailing or repeated spaces do not change the
    // command.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 1 && words[0] == "tap")
    {
        scene.Tap();
    }
    else if (words.Length == 1 && words[0] == "click")
    {
        scene.Click();
    }
    else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
    {
        scene.Wait(seconds);
    }
    else
    {
        Console.WriteLine("usage: tap | wait SECONDS | click");
        // A line that is not a command prints only the usage, not the status below.
        continue;
    }

    Console.WriteLine($"time {scene.time:F2} s, player {scene.game.playerHealthSlider.value:F1}, " +
                      $"enemy {scene.game.enemyHealthSlider.value:F1}");
    foreach (TriggerCircle circle in UnityEngine.Object.FindObjectsOfType<TriggerCircle>())
    {
        Vector3 at = circle.transform.position;
        Console.WriteLine($"  trigger point at ({at.x:F1}, {at.y:F1}): circle {circle.transform.localScale.x:F2} " +
                          $"{circle.GetComponent<SpriteRenderer>().color}");
    }
    if (scene.game.gameOverText.enabled)
    {
        Console.WriteLine(scene.game.gameOverText.text);
    }
}
