/*
 * Plays the game's scenes through the engine loop with xUnit, checking what each scene builds and
 * how it answers frames, waits and clicks. Each test registers the scene builders and loads a
 * scene, which drops the previous scene's objects and coroutines. It then looks up objects by name
 * to check their text, tags, positions, animator flags and the values kept in PlayerPrefs.
 * PlayerPrefs is not cleared between tests, so the tests that read it first set or delete the key
 * themselves. Shared helpers carry the common paths: play reaches the first problem, swim checks
 * each fish's step frame by frame, and value works out the answer a problem expects.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes that the start builds, through the scripts of src/.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the builders are registered before every test;
    /// this only reassigns dictionary entries, so repeated calls are harmless.
    /// </summary>
    public GameTests()
    {
        Scenes.register();
    }

    static void load(string scene)
    {
        Engine.load(scene);
        // The frame after the load runs Start for the scene's new behaviours, as Program does
        // before it first prints the scene.
        Engine.frame();
    }

    // From the menu's Start button through the countdown: the first problem has just been drawn.
    static Game1 play()
    {
        load("Menu");
        // The click only books the Game scene, which loads at the end of that same frame, and the
        // 3-second wait then covers the countdown.
        Engine.click("Start");
        Engine.wait(3);
        return GameObject.Find("GameManager").GetComponent<Game1>();
    }

    /// <summary>
    /// Find sees only active objects in the current scene, so these helpers fail with a null
    /// reference once the object is hidden or the scene has changed.
    /// </summary>
    static GameManager manager => GameObject.Find("GameManager").GetComponent<GameManager>();
    static float health => GameObject.Find("Health").GetComponent<Slider>().value;
    static string text(string name) => GameObject.Find(name).GetComponent<TextMeshPro>().text;
    /// <summary>
    /// Instantiate names each copy after its prefab plus "(Clone)", and the prefab itself is not in
    /// the scene, so only clones match.
    /// </summary>
    static GameObject[] clones => Engine.objects.Where(o => o.name == "Fish(Clone)").ToArray();

    static bool movingRight(GameObject fish)
    {
        Animator animator = fish.GetComponent<Animator>();
        // Exactly one of the two flags must be set, or the fish would have no direction.
        Assert.NotEqual(animator.GetBool("isMovingLeft"), animator.GetBool("isMovingRight"));
        return animator.GetBool("isMovingRight");
    }

    // Plays frames; each fish steps its own speed the way its flags said, and turns only past an edge.
    static int[] swim(GameObject[] fishes, int frames, float maxX, Func<GameObject, float> speed)
    {
        int[] turns = new int[fishes.Length];
        for (int n = 0; n < frames; n++)
        {
            // Positions and flags are read before the frame, so each step is checked against the
            // direction the fish held when that frame's Update moved it.
            float[] x = fishes.Select(f => f.transform.position.x).ToArray();
            bool[] right = fishes.Select(movingRight).ToArray();
            Engine.frame();
            for (int i = 0; i < fishes.Length; i++)
            {
                float now = fishes[i].transform.position.x;
                // For example, a background fish of scale 1.5 must move 0.02 * 1.5 = 0.03 per
                // frame, to within 1e-4.
                Assert.Equal(right[i] ? speed(fishes[i]) : -speed(fishes[i]), now - x[i], 1e-4f);
                if (movingRight(fishes[i]) == right[i]) continue;
                // A change of flags counts as a turn only when the fish has just passed the edge,
                // e.g. |x| > 8 for the answer fish.
                Assert.True(Math.Abs(now) > maxX);
                turns[i]++;
            }
        }
        return turns;
    }

    // The value of an expression such as "10a - 3a", written as the answers are ("7a", "a", "0", "-a").
    static string value(string expression)
    {
        string[] words = expression.Split(' ');
        char letter = expression[^1];
        // A coefficient is the term with its letter trimmed off: "10a" gives 10, "a" gives "" and
        // so 1, and "-a" gives "-" and so -1.
        int coefficient(string term) => term.TrimEnd(letter) switch { "" => 1, "-" => -1, var n => int.Parse(n) };
        // For "10a - 3a": 10 + (-1) * 3 = 7, which prints as "7a".
        int sum = coefficient(words[0]) + (words[1] == "+" ? 1 : -1) * coefficient(words[2]);
        return sum switch { 0 => "0", 1 => $"{letter}", -1 => $"-{letter}", _ => $"{sum}{letter}" };
    }

    [Fact]
    public void Menu_clonesTenFishAndItsButtonsLoadInfoAndGame()
    {
        load("Menu");
        // Ten clones with sortingOrder 0 to 9 in scene order show that the Menu clones ten fish
        // and sets each one's order.
        Assert.Equal(Enumerable.Range(0, 10), clones.Select(f => f.GetComponent<Renderer>().sortingOrder));
        Engine.click("Info");
        Assert.Equal("Info", Engine.sceneName);
        startStoresTheLevelAndLoadsGame("Menu");
    }

    [Fact]
    public void Info_startStoresTheLevelAndLoadsGame()
    {
        startStoresTheLevelAndLoadsGame("Info");
    }

    static void startStoresTheLevelAndLoadsGame(string scene)
    {
        load(scene);
        // The key is deleted first so that the check proves the Start click wrote it.
        PlayerPrefs.DeleteKey("GameType");
        Engine.click("Start");
        Assert.Equal("Game", Engine.sceneName);
        Assert.Equal("Level_1", PlayerPrefs.GetString("GameType"));
    }

    [Fact]
    public void BackgroundFish_eachPicksItsOwnWayAndTurnsAtTheEdges()
    {
        load("Menu");
        GameObject[] fishes = clones;
        foreach (GameObject fish in fishes)
        {
            Assert.InRange(fish.transform.localScale.x, 0.5f, 1.5f);
            Assert.InRange(fish.transform.position.x, -10f, 10f);
            Assert.InRange(fish.transform.position.y, -4.5f, 4.5f);
        }
        // More than one distinct scale shows that each fish picks its own size.
        Assert.True(fishes.Select(f => f.transform.localScale.x).Distinct().Count() > 1);
        // The slowest fish crosses all 20 units in under 40 seconds.
        int[] turns = swim(fishes, 40 * 60, 10, f => 0.02f * f.transform.localScale.x);
        Assert.All(turns, t => Assert.True(t > 0));
    }

    [Fact]
    public void GameStart_clearsTheScoreCountsDownAndDrawsTheFirstProblem()
    {
        // TotalPoints is seeded with 5, so the later 0 proves that starting a game resets it.
        PlayerPrefs.SetInt("TotalPoints", 5);
        load("Menu");
        Engine.click("Start");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalPoints"));
        // The countdown is expected to read 3, 2 and 1 at one-second steps, with the problem left
        // empty until it ends.
        for (int second = 3; second > 0; second--)
        {
            Assert.Equal(second.ToString(), text("Countdown"));
            Assert.Equal("", text("Problem"));
            Engine.wait(1);
        }
        Assert.Equal("", text("Countdown"));
        Game1 game = GameObject.Find("GameManager").GetComponent<Game1>();
        // indexFasit names the fish whose answer matches the problem, and value computes that
        // answer independently.
        Assert.Equal(value(text("Problem")), game.alternatives[game.indexFasit].text);
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(i == game.indexFasit ? "True" : "False", game.mainFishes[i].tag);
            // The answer fish are expected to keep the rows the scene gave them, y = 3 - 1.7i.
            Assert.Equal(3 - 1.7f * i, game.mainFishes[i].transform.position.y, 1e-4f);
        }
    }

    [Fact]
    public void AnswerFish_swimAndTurnAtTheEdges()
    {
        load("Menu");
        Engine.click("Start");
        GameObject[] fishes = Enumerable.Range(0, 5).Select(i => GameObject.Find("Fish" + i)).ToArray();
        int[] turns = new int[5];
        // During the countdown, from near each edge in turn: each fish meets one edge head on.
        foreach (float edge in new[] { 7.9f, -7.9f })
        {
            foreach (GameObject fish in fishes) fish.transform.position = new Vector3(edge, fish.transform.position.y, 0);
            // In 30 frames at 0.03 a fish moves 0.9 units, enough to pass ±8 from ±7.9 when it
            // heads toward that edge. The turn counts of the two runs are added fish by fish.
            turns = turns.Zip(swim(fishes, 30, 8, f => 0.03f), (a, b) => a + b).ToArray();
        }
        Assert.All(turns, t => Assert.True(t > 0));
    }

    [Fact]
    public void RightClick_scoresAndDrawsANewProblemWithFullHealth()
    {
        Game1 game = play();
        Engine.wait(1);
        // After one second of play, health is expected to have drained below 90.
        Assert.True(health < 90);
        Engine.click(game.mainFishes[game.indexFasit].name);
        Assert.Equal("1", text("Points"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalPoints"));
        // The check allows for the drain of the click's own frame, so health need only be 99 or
        // more after the refill.
        Assert.True(health >= 99);
        Assert.Single(game.mainFishes, f => f.tag == "True");
    }

    [Fact]
    public void WrongClick_sendsTheSharkToEatTheRightFishAndBlocksClicksTillItLeaves()
    {
        Game1 game = play();
        GameObject right = game.mainFishes[game.indexFasit];
        Engine.click(game.mainFishes.First(f => f.tag == "False").name);
        // The shark is expected to sit one unit above the row of the right fish, which brings its
        // lowered box onto that fish.
        Assert.Equal(right.transform.position.y + 1, GameObject.Find("Shark").transform.position.y, 1e-4f);

        Engine.click(right.name);
        Assert.Equal("0", text("Points"));
        bool eaten = false;
        // Frames are played one at a time, at most 300 of them (5 seconds), until clicks are
        // allowed again, and eaten records whether the right fish was ever hidden on the way.
        for (int n = 0; !manager.clickActive; n++)
        {
            Assert.True(n < 300);
            Engine.frame();
            eaten |= !right.activeSelf;
            Assert.All(game.mainFishes.Where(f => f != right), f => Assert.True(f.activeSelf));
        }
        Assert.True(eaten);
        Assert.All(game.mainFishes, f => Assert.True(f.activeSelf));
        Assert.True(health >= 99);
        Engine.click(game.mainFishes[game.indexFasit].name);
        Assert.Equal("1", text("Points"));
    }

    [Fact]
    public void HealthDrain_losesOneEachTwentiethSecondThenTheSharkAttacksTheRightRow()
    {
        Game1 game = play();
        Assert.Equal(100, health);
        Engine.wait(1);
        // Draining one point per twentieth of a second takes 20 points a second, so 100 becomes 80
        // after 60 frames.
        Assert.Equal(80, health);
        Engine.wait(4.1f);
        // Another 4.1 seconds would take 82 points, more than the 80 left, so the test expects
        // health to stay at 0 rather than go below it.
        Assert.Equal(0, health);
        Assert.False(manager.clickActive);
        // The shark's centre is one unit above the row of the right fish, e.g. 3 - 1.7 * 2 + 1 =
        // 0.6 for index 2, which puts its lowered box on that row.
        Assert.Equal(3 - 1.7f * game.indexFasit + 1, GameObject.Find("Shark").transform.position.y, 1e-4f);
    }

    [Fact]
    public void GameTimer_countsDownThenLoadsEnd()
    {
        play();
        // There are 61 readings, from 60 down to 0, one second apart, and the wait after the 0
        // reading loads End.
        for (int second = 60; second >= 0; second--)
        {
            Assert.Equal(second.ToString(), text("Time"));
            Engine.wait(1);
        }
        Assert.Equal("End", Engine.sceneName);
    }

    [Fact]
    public void End_showsTheScoreAndRestartsOrGoesToTheMenu()
    {
        Game1 game = play();
        Engine.click(game.mainFishes[game.indexFasit].name);
        // 62 seconds outlasts the 60-second game, so End has loaded by the time the assertions
        // run.
        Engine.wait(62);
        Assert.Equal("End", Engine.sceneName);
        // End's Finish is given its own prefab and is expected to clone ten fish, as the Menu
        // does.
        Assert.Equal(10, clones.Length);
        Assert.Equal("score:", text("LevelInfo"));
        Assert.Equal("1", text("Score"));

        Engine.click("Restart");
        Assert.Equal("Game", Engine.sceneName);
        Assert.Equal("0", text("Points"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalPoints"));
        // Restart has already left End, so End is loaded directly to test its Menu button.
        load("End");
        Engine.click("Menu");
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void Problems_theTrueFishCarriesTheValueAndTheOthersDistinctValuesOfTheSameList()
    {
        Game1 game = play();
        // Each round clicks the right fish, which is expected to draw a new problem, so 200 rounds
        // sample many problems and answer sets.
        for (int n = 0; n < 200; n++)
        {
            string problem = text("Problem");
            string[] answers = game.alternatives.Select(a => a.text).ToArray();
            Assert.Equal(value(problem), answers[game.indexFasit]);
            Assert.Equal(5, answers.Distinct().Count());
            // Each answer is either "0" or ends with the problem's letter, the last character of
            // the problem text.
            Assert.All(answers, a => Assert.True(a == "0" || a[^1] == problem[^1]));
            Engine.click(game.mainFishes[game.indexFasit].name);
        }
    }
}
