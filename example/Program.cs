// The start: does the host's part for the game's scripts. It builds each script's object once,
// wired as the scene would, then plays a step of frames for each line of keys on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Parsing and the 0.00 formats below then use a dot as decimal mark whatever the machine's locale,
// so "0.5" reads as half a second.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Every object is made once here, before any frame, so the loop below only feeds input and prints.
Game.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    // The keys held as letters, then the seconds to hold them
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // The first word counts as keys only when it starts with a letter: "wd 0.5" holds w and d,
    // while "2" alone holds nothing for 2 s.
    var keys = words.Length > 0 && char.IsLetter(words[0][0]) ? words[0] : "";
    Input.horizontal = (keys.Contains('d') ? 1 : 0) - (keys.Contains('a') ? 1 : 0);
    Input.vertical = (keys.Contains('w') ? 1 : 0) - (keys.Contains('s') ? 1 : 0);
    // Any held letter counts as a press; Host.Frame clears it after the first frame of the step.
    Input.anyKeyDown = keys != "";
    // The seconds are the last word only when a word follows the keys, else 1 s; at 0.02 s a
    // frame, "w 0.3" plays 15 frames and a bare "w" plays 50.
    Host.Run(words.Length > (keys == "" ? 0 : 1) ? float.Parse(words[^1]) : 1);

    Console.WriteLine($"time {Time.time:0.00}");
    // Only active objects are listed, in the order they entered Host.objects, so clones come after
    // the objects Build made.
    foreach (var g in Host.objects.Where(g => g.activeSelf))
    {
        var sr = g.GetComponent<SpriteRenderer>();
        Console.WriteLine($"{g.name} ({g.transform.position.x:0.00}, {g.transform.position.y:0.00})" + (sr == null ? "" : $" {sr.sprite.name} {sr.color.a:0.00}"));
    }
}

public static class Game
{
    // The title screen is active; the rest waits until the game starts
    public static void Build()
    {
        // Each object enters the scene inactive; the tags given here are the ones scripts look up,
        // such as Water for the rain's target.
        var title = Make("Title");
        var game = Make("Game");
        var manager = Make("Manager", "Manager");
        var rain = Make("Rain");
        var water = Make("Water", "Water");
        var forest = Make("Forest");
        var tree = Make("Tree");
        var apple = Make("Apple", "Eat");
        var fish = Make("Fish", "Player");
        var bubble = Make("Bubble");
        var camera = Make("Camera");
        var ending = Make("Ending");
        var cave = Make("CaveEntrance");

        title.SetActive(true);
        title.AddComponent<pictureController>().nextGameObject = game;
        game.AddComponent<StartScript>().thingsToActivate = new[] { manager, fish, bubble, camera, cave };

        var spawner = manager.AddComponent<RainSpawner>();
        spawner.initObjects = new[] { water };
        spawner.rain = rain;
        // The template drop is kinematic, so gravity pulls neither it nor its clones.
        rain.AddComponent<Rigidbody2D>().isKinematic = true;
        var drop = rain.AddComponent<AppleController>();
        drop.targetTag = "Water";
        drop.targetMessage = "RaiseWater";

        var level = water.AddComponent<WaterController>();
        // The tests see the water start at -4, rise to -3 after one RaiseWater with fraction 1,
        // turn Forest on, and never pass 0.
        level.waterMin = -4;
        level.waterMax = 0;
        level.fraction = 1;
        level.nextStep = forest;
        forest.AddComponent<TreeSpawner>().tree = tree;
        tree.AddComponent<AppleSpawner>().apple = apple;
        apple.AddComponent<Rigidbody2D>().isKinematic = true;
        apple.AddComponent<RealAppleController>();

        fish.AddComponent<Rigidbody2D>().gravityScale = 0;
        fish.AddComponent<SpriteRenderer>();
        var swimmer = fish.AddComponent<FishController>();
        swimmer.fishSprites = Enumerable.Range(0, 5).Select(i => new Sprite { name = "Fish" + i }).ToArray();
        swimmer.thinkBubble = bubble;
        // These three are made inactive and are not in StartScript's list, so they stay hidden
        // until the fish's script turns them on.
        swimmer.branch = Make("HeldBranch");
        swimmer.branchFire = Make("BranchFire");
        swimmer.caveBlocker = Make("CaveBlocker");
        bubble.AddComponent<ThinkingBubbleController>().needs = Enumerable.Range(0, 4).Select(i => Make("Need" + i)).ToArray();

        camera.AddComponent<CameraController>().endingScreen = ending;
        ending.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Ending" };
        ending.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        ending.AddComponent<EndingScreen>();
        cave.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Cave" };
        cave.AddComponent<CaveTransition>().cave = Make("CaveInside");
    }

    static GameObject Make(string name, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.SetActive(false);
        return g;
    }
}
