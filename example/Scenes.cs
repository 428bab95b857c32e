// The host's part: builds the game's four scenes in code, as Unity's scene files would.
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Scenes
{
    /// <summary>
    /// Each entry builds one scene; Engine.load clears its object list before calling a builder, so
    /// every GameObject made inside a builder lands in the new scene. This must run before the
    /// first load, or the lookup of the scene name fails.
    /// </summary>
    public static void register()
    {
        Engine.scenes["Menu"] = () =>
        {
            Menu menu = new GameObject("Menu").AddComponent<Menu>();
            menu.fishOriginal = fishPrefab();
            button("Start", menu.startGame);
            button("Info", menu.showInfo);
        };
        // The Info scene holds only a Start button, wired to the startGame of a new InfoManager.
        Engine.scenes["Info"] = () => button("Start", new GameObject("InfoManager").AddComponent<InfoManager>().startGame);
        Engine.scenes["Game"] = () =>
        {
            GameObject manager = new GameObject("GameManager");
            GameManager game = manager.AddComponent<GameManager>();
            // GameManager and Game1 share one object, so a lookup by the name "GameManager"
            // reaches both.
            Game1 game1 = manager.AddComponent<Game1>();
            // The texts sit at the corners and centre: points at (-8, 4.5), time at (8, 4.5),
            // problem at (0, 4.5) and countdown at (0, 0).
            game.pointsText = text("Points", -8, 4.5f);
            game.pointsText.text = "0";
            game.countdownText = text("Countdown", 0, 0);
            game.countdownGame = text("Time", 8, 4.5f);
            game1.problem = text("Problem", 0, 4.5f);
            game.countdownTime = 3;
            game.gameTime = 60;
            game.healthBar = new GameObject("Health").AddComponent<Slider>();
            game.healthBar.value = 100;
            game1.xMaxPos = 8;
            game1.mainFishes = new GameObject[5];
            game1.alternatives = new TextMeshPro[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject fish = new GameObject("Fish" + i);
                // The rows are y = 3, 1.3, -0.4, -2.1 and -3.8 for i = 0 to 4.
                fish.transform.position = new Vector3(0, 3 - 1.7f * i, 0);
                MainFish swim = fish.AddComponent<MainFish>();
                swim.animator = fish.AddComponent<Animator>();
                swim.maxXPos = 8;
                swim.speed = 0.03f;
                fish.AddComponent<SpriteRenderer>();
                fish.AddComponent<Collider2D>().size = new Vector3(1.5f, 0.6f, 0);
                game1.mainFishes[i] = fish;
                // alternatives[i] is the text on Fish i, so one index names both a fish and its
                // answer.
                game1.alternatives[i] = fish.AddComponent<TextMeshPro>();
            }
            // Waits left of -13; its box lies one unit below its centre, on the row it attacks.
            GameObject shark = new GameObject("Shark") { tag = "Shark" };
            shark.transform.position = new Vector3(-14, 0, 0);
            Shark hunt = shark.AddComponent<Shark>();
            hunt.animator = shark.AddComponent<Animator>();
            hunt.xPos = 11;
            hunt.speed = 0.15f;
            shark.AddComponent<SpriteRenderer>();
            Collider2D jaws = shark.AddComponent<Collider2D>();
            jaws.offset = new Vector3(0, -1, 0);
            jaws.size = new Vector3(3, 0.6f, 0);
            // The Menu, Game and End scenes each get a separate prefab of their own from
            // fishPrefab.
            new GameObject("FishClones").AddComponent<FishClones>().fishOriginal = fishPrefab();
        };
        Engine.scenes["End"] = () =>
        {
            Finish finish = new GameObject("Finish").AddComponent<Finish>();
            finish.fishOriginal = fishPrefab();
            finish.scoreText = text("Score", 0, 0);
            finish.levelInfo = text("LevelInfo", 0, 1);
            button("Restart", finish.restartGame);
            button("Menu", finish.goToMenu);
        };
    }

    // The fish prefab is no part of the scene: only its clones live.
    static GameObject fishPrefab()
    {
        GameObject fish = new GameObject("Fish");
        // The constructor has just added the prefab to the scene, so removing it keeps load's
        // Awake, Update, the triggers and Find away from it. Only the clones made from it join the
        // scene.
        Engine.objects.Remove(fish);
        FishBackground swim = fish.AddComponent<FishBackground>();
        swim.animator = fish.AddComponent<Animator>();
        fish.AddComponent<SpriteRenderer>();
        // These ranges match what the tests expect of the clones: x within ±10, y within ±4.5 and
        // a scale from 0.5 to 1.5.
        swim.maxXPos = 10;
        swim.minYPos = -4.5f;
        swim.maxYPos = 4.5f;
        swim.speed = 0.02f;
        swim.minSize = 0.5f;
        swim.maxSize = 1.5f;
        return fish;
    }

    static TextMeshPro text(string name, float x, float y)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        // The component is returned so that callers can set its text, while the position is what
        // Program prints beside it.
        return o.AddComponent<TextMeshPro>();
    }

    static void button(string name, System.Action onClick)
    {
        // Engine.click calls this delegate when the object with this name is clicked.
        new GameObject(name).AddComponent<Button>().onClick = onClick;
    }
}
