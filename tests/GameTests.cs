/*
 * Drives the game's scripts through the UnityEngine host: each test gets a scene freshly rebuilt
 * by Game.Build, steps it with Host.Frame or Host.Run in frames of 0.02 s, and checks positions,
 * activity, sprites and components. Touch and Zone make the tagged objects that OnCollisionEnter2D
 * and the trigger methods receive. Play presses a key and runs five frames so the title hands over
 * and the game's objects start. Tests must not overlap, since Host.objects, its routines and Input
 * are shared statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game's jobs, on the scene that the start builds; contacts are sent as the engine would
public class GameTests
{
    public GameTests()
    {
        // xUnit makes a new instance for each test; Reset must come first, or the last test's
        // objects, routines and time would remain beside the new build.
        Host.Reset();
        Game.Build();
    }

    static GameObject Find(string name) => Host.objects.Find(g => g.name == name);
    static bool On(string name) => Find(name).activeSelf;
    static GameObject[] All(string name) => Host.objects.Where(g => g.name == name).ToArray();
    static Collider2D Zone(string tag) => new GameObject(tag + "Zone") { tag = tag }.AddComponent<Collider2D>();
    /// <summary>
    /// Destroy takes an object out of Host.objects at once, so this holds right after the frame or
    /// message that destroyed it.
    /// </summary>
    static bool Gone(GameObject thing) => !Host.objects.Contains(thing);

    // A key on the title screen, then frames enough for the game's objects to start
    static void Play()
    {
        Input.anyKeyDown = true;
        Host.Run(0.1f);
    }

    // The fish touches a new object with that tag
    static GameObject Touch(string tag)
    {
        var thing = new GameObject(tag) { tag = tag };
        Find("Fish").SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = thing });
        return thing;
    }

    static void Feed(int fruits)
    {
        for (int i = 0; i < fruits; i++)
            Touch("Eat");
    }

    // The fish's velocity with Vertical held for a frame
    static Vector2 Swim()
    {
        Input.vertical = 1;
        Host.Frame();
        Input.vertical = 0;
        return Find("Fish").GetComponent<Rigidbody2D>().velocity;
    }

    static bool Whole(float x, float min, float max) => x >= min && x <= max && (int)x == x;

    [Fact]
    public void KeysChainTheScreensAndTheGameStartsItsObjects()
    {
        var intro = new GameObject("Intro");
        intro.AddComponent<pictureController>().nextGameObject = Find("Title");
        Find("Title").SetActive(false);
        Host.Frame();
        Input.anyKeyDown = true;
        Host.Frame();
        Assert.False(intro.activeSelf);
        Host.Frame();
        Assert.True(On("Title"));
        Play();
        Assert.False(On("Title"));
        Assert.All(new[] { "Game", "Manager", "Fish", "Bubble", "Camera", "CaveEntrance" }, name => Assert.True(On(name)));
    }

    [Fact]
    public void RainHangsFallsAndRaisesTheWaterOnceWhenNothingTouchesIt()
    {
        Play();
        Assert.True(On("Water"));
        Input.anyKeyDown = true;
        Host.Frame();
        var drop = Assert.Single(All("Rain(Clone)"));
        Assert.True(Whole(drop.transform.position.x, -10, 9));
        // The drop appeared in the frame above; after 50 frames it hangs at y 4.5, after 100 it
        // falls at -4, and it lasts 250 frames to go on the 251st.
        Host.Run(1);
        Assert.Equal(4.5f, drop.transform.position.y);
        Host.Run(1);
        Assert.Equal(-4, drop.GetComponent<Rigidbody2D>().velocity.y);
        Host.Run(3);
        Assert.False(Gone(drop));
        Host.Frame();
        Assert.True(Gone(drop));
        Host.Run(2);
        Assert.Equal(-3, Find("Water").transform.position.y);
    }

    [Fact]
    public void RainTouchingTheWatersColliderRaisesItsParentOnce()
    {
        Play();
        var water = Find("Water");
        // Untagging the water leaves the collider as the only Water-tagged object, so a rise of
        // the water shows the drop reached it through the parent.
        water.tag = "Untagged";
        var surface = Zone("Water");
        surface.transform.parent = water.transform;
        Input.anyKeyDown = true;
        Host.Run(0.04f);
        var drop = Find("Rain(Clone)");
        drop.SendMessage("OnTriggerEnter2D", surface);
        Assert.True(Gone(drop));
        Host.Run(6);
        Assert.Equal(-3, water.transform.position.y);
    }

    [Fact]
    public void RainWithNoWaterToFindThrowsOnStart()
    {
        Play();
        Find("Water").SetActive(false);
        Input.anyKeyDown = true;
        Host.Frame();
        // This frame starts the drop with no active Water-tagged object; the script's
        // NullReferenceException reaches the test unwrapped through DoNotWrapExceptions.
        Assert.Throws<System.NullReferenceException>(Host.Frame);
    }

    [Fact]
    public void WaterRisesWithEachRainNeverPastItsTopWhereTheRainStops()
    {
        Play();
        var water = Find("Water");
        Assert.Equal(-4, water.transform.position.y);
        Assert.False(On("Forest"));
        water.SendMessage("RaiseWater");
        Host.Run(1);
        Assert.Equal(-3, water.transform.position.y);
        Assert.True(On("Forest"));
        // With fraction 4 one raise from -3 reaches the top of 0, after which the spawner and
        // water controller are destroyed and a key brings no rain.
        water.GetComponent<WaterController>().fraction = 4;
        Host.Run(5);
        water.SendMessage("RaiseWater");
        Host.Frame();
        Assert.Equal(0, water.transform.position.y);
        Assert.Null(Find("Manager").GetComponent<RainSpawner>());
        Assert.Null(water.GetComponent<WaterController>());
        Input.anyKeyDown = true;
        Host.Frame();
        Assert.Empty(All("Rain(Clone)"));
    }

    [Fact]
    public void TheFishSwimsAlongItsFacingAndTurnsClockwiseToTheRight()
    {
        Play();
        var fish = Find("Fish");
        Assert.Equal(1, Swim().x);
        fish.SendMessage("OnTriggerStay2D", Zone("Swimming"));
        Input.vertical = -1;
        Host.Frame();
        Assert.True(fish.GetComponent<SpriteRenderer>().flipY);
        Input.vertical = 0;
        Input.horizontal = 1;
        Host.Frame();
        // One frame of right turns by -1.8 degrees; 1.02 s of left is 51 frames, +91.8, so
        // rotation ends at 90 and swimming goes straight up.
        Assert.Equal(-1.8f, fish.GetComponent<Rigidbody2D>().rotation, 3);
        Input.horizontal = -1;
        Host.Run(1.02f);
        Input.horizontal = 0;
        var velocity = Swim();
        Assert.Equal(0, velocity.x, 3);
        Assert.Equal(1, velocity.y, 3);
    }

    [Fact]
    public void OnLandTheFishFallsAndWalksOnlyFromStageFour()
    {
        Play();
        var fish = Find("Fish");
        var body = fish.GetComponent<Rigidbody2D>();
        var sprite = fish.GetComponent<SpriteRenderer>();
        fish.SendMessage("OnTriggerStay2D", Zone("Walking"));
        Input.horizontal = -1;
        Host.Run(1);
        // On land at stage 0 the left key leaves x at 0 while gravity pulls y below 0.
        Assert.Equal(0, fish.transform.position.x);
        Assert.True(fish.transform.position.y < 0);
        Feed(4);
        Host.Frame();
        // Four fruits reach stage four, where the left key walks at -6 and mirrors the sprite; the
        // Swimming zone then sets gravity back to 0 and unflips it.
        Assert.Equal(-6, body.velocity.x);
        Assert.True(sprite.flipX);
        fish.SendMessage("OnTriggerStay2D", Zone("Swimming"));
        Assert.Equal(0, body.gravityScale);
        Assert.False(sprite.flipX);
    }

    [Fact]
    public void FruitEvolvesTheFishAndMovesTheBubblesNeeds()
    {
        Play();
        var sprite = Find("Fish").GetComponent<SpriteRenderer>();
        for (int i = 1; i <= 4; i++)
        {
            // Each fruit is destroyed on contact and moves the sprite one step, Fish1 to Fish4.
            Assert.True(Gone(Touch("Eat")));
            Assert.Equal("Fish" + i, sprite.sprite.name);
        }
        Assert.False(On("Need0"));
        Assert.Equal(6, Swim().x);
        // Counting fruits: 12 show Need1, 13 show Need2, and 18 still show Need2 with speed 7.
        Feed(8);
        Assert.True(On("Need1"));
        Feed(1);
        Assert.True(On("Need2"));
        Feed(5);
        Assert.True(On("Need2"));
        Assert.Equal(7, Swim().x);
    }

    [Fact]
    public void TheBranchIsTakenAtStageSixAndLitInTheCave()
    {
        Play();
        var fish = Find("Fish");
        Find("CaveBlocker").SetActive(true);
        // A branch touched before enough fruit stays; after 13 fruits and a Cave contact, a touch
        // takes it, hides CaveBlocker, shows Need3 and gives speed 8.
        Assert.False(Gone(Touch("Branch")));
        Feed(13);
        fish.SendMessage("OnTriggerStay2D", Zone("Cave"));
        Assert.False(On("BranchFire"));
        Assert.True(Gone(Touch("Branch")));
        Assert.False(On("CaveBlocker"));
        Assert.True(On("Need3"));
        Assert.Equal(8, Swim().x);
        Assert.True(On("HeldBranch"));
        // A Cave contact while holding swaps the held branch for the fire; a Walking contact puts
        // the fire out.
        fish.SendMessage("OnTriggerStay2D", Zone("Cave"));
        Assert.False(On("HeldBranch"));
        Assert.True(On("BranchFire"));
        fish.SendMessage("OnTriggerStay2D", Zone("Walking"));
        Assert.False(On("BranchFire"));
    }

    [Fact]
    public void TheBubbleFollowsThePlayerAndShowsOneNeedAtATime()
    {
        Play();
        Assert.True(On("Need0"));
        var bubble = Find("Bubble");
        bubble.transform.position = new Vector3(0, 0, 3);
        Find("Fish").transform.position = new Vector3(10, 0, 0);
        Host.Frame();
        // The expected values are 0.12 of the way from (0, 0) to (11.75, 1.5), the fish's (10, 0)
        // shifted by (1.75, 1.5).
        Assert.Equal(11.75f * 0.12f, bubble.transform.position.x, 3);
        Assert.Equal(1.5f * 0.12f, bubble.transform.position.y, 3);
        var thoughts = bubble.GetComponent<ThinkingBubbleController>();
        for (int i = 0; i < 3; i++)
            thoughts.NextNeed();
        Assert.True(On("Need3"));
        // Three calls go from Need0 to Need3; a fourth runs off the four needs.
        Assert.Throws<System.IndexOutOfRangeException>(thoughts.NextNeed);
    }

    [Fact]
    public void TheCameraFollowsAndPastX77TheEndingFadesIn()
    {
        Play();
        var camera = Find("Camera").transform;
        var fish = Find("Fish").transform;
        camera.position = new Vector3(0, 0, -10);
        fish.position = new Vector3(10, 5, 0);
        Host.Frame();
        // One frame moves the camera 0.04 of the way toward the fish at (10, 5), giving (0.4,
        // 0.2), while z stays -10.
        Assert.Equal(0.4f, camera.position.x, 3);
        Assert.Equal(0.2f, camera.position.y, 3);
        Assert.Equal(-10, camera.position.z);
        fish.position = new Vector3(77, 0, 0);
        Host.Frame();
        // At x 77 the ending stays off; at 78 it comes on, and 10 s later its alpha has reached 1.
        Assert.False(On("Ending"));
        fish.position = new Vector3(78, 0, 0);
        Host.Frame();
        Host.Run(10);
        Assert.Equal(1, Find("Ending").GetComponent<SpriteRenderer>().color.a, 3);
    }

    [Fact]
    public void ThePlayerEnteringTheCaveGreysTheEntranceAndShowsTheInside()
    {
        var entrance = Find("CaveEntrance");
        var sprite = entrance.GetComponent<SpriteRenderer>();
        var start = sprite.color = new Color(1, 0, 0, 1);
        Find("CaveInside").SetActive(true);
        Play();
        Assert.False(On("CaveInside"));
        var player = Find("Fish").AddComponent<Collider2D>();
        // The fish's entry greys the entrance, sets sortingOrder 0 and shows the inside; after the
        // exit and an Eat-tagged entry, order 11, red and a hidden inside return.
        entrance.SendMessage("OnTriggerEnter2D", player);
        Assert.Equal(0, sprite.sortingOrder);
        Assert.Equal(Color.grey, sprite.color);
        Assert.True(On("CaveInside"));
        entrance.SendMessage("OnTriggerExit2D", player);
        entrance.SendMessage("OnTriggerEnter2D", Zone("Eat"));
        Assert.Equal(11, sprite.sortingOrder);
        Assert.Equal(start, sprite.color);
        Assert.False(On("CaveInside"));
    }

    [Fact]
    public void TreesGrowInTheForestAndDropApplesThatFallAndGo()
    {
        Find("Forest").SetActive(true);
        // Forest is switched on without Play: the first tree comes on the 501st frame, its apple
        // 351 frames later, within 0.6 either side of it.
        Host.Run(10);
        Assert.Empty(All("Tree(Clone)"));
        Host.Frame();
        var tree = Assert.Single(All("Tree(Clone)")).transform.position;
        Host.Run(7);
        Assert.Empty(All("Apple(Clone)"));
        Host.Frame();
        var apple = Assert.Single(All("Apple(Clone)"));
        Assert.InRange(apple.transform.position.x - tree.x, -0.6f, 0.6f);
        Host.Run(3);
        // The apple hangs 0.3 above the tree for 3 s, drops below y 6 within a second, and goes on
        // the 351st frame after it appeared.
        Assert.Equal(tree.y + 0.3f, apple.transform.position.y, 3);
        Host.Run(1);
        Assert.True(apple.transform.position.y < 6);
        Host.Run(3);
        Assert.False(Gone(apple));
        Host.Frame();
        Assert.True(Gone(apple));
        Host.Run(60);
        // After 60 s more there are ten trees, each at a whole x from 35 to 64 and y 6.08.
        Assert.Equal(10, All("Tree(Clone)").Length);
        Assert.All(All("Tree(Clone)"), t => Assert.True(Whole(t.transform.position.x, 35, 64) && t.transform.position.y == 6.08f));
    }
}
