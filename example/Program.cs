// The host's part: builds the scenes as their scene files would, then plays the frames and button
// clicks read from standard input, printing what the screen shows after each. It adds no rules.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "menu");
        Engine.Frame(1 / 60f);
        Console.WriteLine(Screen());
        for (string line; (line = Console.ReadLine()) != null; Console.WriteLine(Screen()))
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (int.TryParse(words[0], out int frames))
            {
                var keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
                for (int i = 0; i < frames; i++) Engine.Frame(1 / 60f, keys);
                continue;
            }
            var call = words[0].Split('.');
            GameObject.Find(call[0])?.SendMessage(call[1], words.Length > 1 ? (object)float.Parse(words[1]) : null);
            Engine.Frame(1 / 60f);
        }
    }

    static string Screen()
    {
        if (SceneManager.GetActiveScene().name == "menu")
        {
            return $"menu | coins {Get<Text>("coinText").text} | forest {(GameObject.Find("forestButton") != null ? "unlocked" : "locked")}";
        }
        var hero = player.Instance;
        string line = $"forest | player {At(hero.gameObject)} health {Get<Image>("healthBar").fillAmount:0%}{(hero.OnGround ? " grounded" : "")}"
            + $" | coins {Get<Text>("coinText").text} | ui {(GameObject.Find("ui") != null ? "shown" : "hidden")}";
        foreach (var name in new[] { "enemy", "thrower" })
        {
            var foe = GameObject.Find(name);
            if (foe != null) line += $" | {name} {At(foe)}{((foe.GetComponent<enemyWOThrow>()?.Target ?? foe.GetComponent<enemy>()?.Target) != null ? " has target" : "")}";
        }
        return line;
    }

    static string At(GameObject g) => $"({g.transform.position.x:0.0}, {g.transform.position.y:0.0})";

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Registers the scenes with the stand-in, each built as its scene file would be.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders["menu"] = Menu;
        SceneManager.builders["forest"] = Forest;
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.position = new Vector3(x, y);
        return g;
    }

    static BoxCollider2D Box(GameObject g, float width, float height, bool isTrigger = false, string tag = "Untagged")
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        g.tag = tag;
        return box;
    }

    static void Set(object target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2) Engine.Set(target, (string)fields[i], fields[i + 1]);
    }

    static void Menu()
    {
        var coinText = Make("coinText", 0, 0).AddComponent<Text>();
        var forest = Make("forestButton", 0, 0);
        forest.AddComponent<loadScene>().scene = "forest";
        Set(Make("levelSelect", 0, 0).AddComponent<lockOrUnlock>(), "btnLockForest", Make("forestLockButton", 0, 0), "btnforest", forest,
            "bckground1", Make("background1", 0, 0), "bckground2", Make("background2", 0, 0), "coinTxt", coinText);
    }

    // A flying knife: a trigger that nothing slows.
    static GameObject Knife(string tag)
    {
        var knife = new GameObject(tag, false);
        Box(knife, 0.5f, 0.2f, true, tag);
        knife.AddComponent<Rigidbody2D>().gravityScale = 0;
        Set(knife.AddComponent<kunai>(), "speed", 12f);
        return knife;
    }

    // States whose clips last 0.3 s; where two triggers are set, the state declared first is entered.
    static void Actions(Animator animator, params string[] states)
    {
        foreach (var state in states) animator.AddState(state, 0.3f);
    }

    static T Foe<T>(string name, float x, float left, float right, float sightWidth) where T : character, new()
    {
        var g = Make(name, x, 7);
        Box(g, 1, 2, false, "Enemy");
        g.AddComponent<AudioSource>();
        var animator = g.AddComponent<Animator>();
        animator.AddState("idle", 0);
        Actions(animator, "dead", "damage", "attack", "throw");
        animator.AddEvent("throw", "throwKnife", 0);
        animator.AddEvent("dead", "death", 0);
        var foe = g.AddComponent<T>();
        Set(foe, "movementSpeed", 2f, "health", 30, "meleeRange", 1.5f, "leftEdge", Make(name + "LeftEdge", left, 7).transform,
            "rightEdge", Make(name + "RightEdge", right, 7).transform, "damageSources", new List<string> { "ninjaKunai" });
        Box(Make(name + "Sight", x, 7, g.transform), sightWidth, 2, true);
        return foe;
    }

    static void Forest()
    {
        foreach (var (x, width) in new[] { (5f, 30f), (43f, 34f) }) Box(Make("ground", x, 5.5f), width, 1).gameObject.layer = 8;
        foreach (var x in new[] { -12f, 62f }) Box(Make("cameraEdge", x, 0), 1, 60, true, "MainCamera");

        var hero = Make("player", -0.1f, 7.9f);
        var heroBox = Box(hero, 1, 2, false, "Player");
        hero.AddComponent<Rigidbody2D>().gravityScale = 3;
        hero.AddComponent<AudioSource>();
        hero.AddComponent<SpriteRenderer>();
        var animator = hero.AddComponent<Animator>();
        animator.AddState("idle", 0, new layerBehaviour(), new glareBehaviour());
        animator.AddState("jump", 0.3f, new jumpBehaviour());
        animator.AddState("land", 0.3f, new landBehaviour());
        Actions(animator, "throw", "attack", "slide", "damage");
        animator.AddState("dead", 0);
        animator.AddEvent("throw", "throwKnife", 0);
        animator.AddEvent("throw", "throwKnife", 1);
        var jumpSound = Make("jumpSound", 0, 0, hero.transform);
        jumpSound.AddComponent<AudioSource>();
        var bar = Make("healthBar", 0, 0).AddComponent<barHealth>();
        Set(bar, "content", bar.gameObject.AddComponent<Image>());
        var health = new statBar();
        Set(health, "bar", bar, "maxVal", 30f, "currentVal", 30f);
        var ui = Make("ui", 0, 0);
        ui.SetActive(false);
        var ads = Make("ads", 0, 0).AddComponent<ikalnAdmobInterstitial>();
        Set(ads, "adUnitId", "forest-interstitial");
        var hand = Make("knifePos", 0.7f, 7.9f, hero.transform).transform;
        var feet = new[] { -0.4f, 0.4f }.Select(x => Make("groundPoint", -0.1f + x, 6.9f, hero.transform).transform).ToArray();
        var p = hero.AddComponent<player>();
        p.iklanadmob = ads;
        Set(p, "movementSpeed", 5f, "jumpAudio", jumpSound, "healthStat", health, "ui", ui, "immortalTime", 1f, "groundPoint", feet,
            "groundRadius", 0.2f, "whatIsGround", (LayerMask)(1 << 8), "knifePrefab", Knife("ninjaKunai"), "knifePos", hand,
            "damageSources", new List<string> { "enemySword", "enemyKnife" });

        var coinText = Make("coinText", 0, 0).AddComponent<Text>();
        coinText.text = "0";
        var coin = new GameObject("coin", false);
        Box(coin, 0.5f, 0.5f, false, "coin");
        coin.AddComponent<Rigidbody2D>();
        Set(Make("gameManager", 0, 0).AddComponent<gameManager>(), "coinTxt", coinText, "coinPrefabs", coin);
        foreach (var x in new[] { 2f, 3f }) Box(Make("coin", x, 6.25f), 0.5f, 0.5f, false, "coin");

        Set(Box(Make("fence", -5, 7), 0.5f, 2).gameObject.AddComponent<ignoreCollision>(), "other", heroBox);

        var foe = Foe<enemyWOThrow>("enemy", 12, 8, 16, 8);
        Set(foe, "startpos", Make("enemyStart", 12, 7).transform);
        Set(GameObject.Find("enemySight").AddComponent<enemySight1>(), "Enemy", foe);
        var sword = Box(Make("enemySword", 12.8f, 7, foe.transform), 0.8f, 0.5f, true, "enemySword");
        Set(sword.gameObject.AddComponent<swordCollider>(), "targetTag", "Player");

        var thrower = Foe<enemy>("thrower", 40, 32, 48, 20);
        Set(thrower, "throwRange", 8f, "knifePrefab", Knife("enemyKnife"), "knifePos", Make("throwerHand", 40.7f, 7, thrower.transform).transform);
        Set(GameObject.Find("throwerSight").AddComponent<enemySight>(), "Enemy", thrower);

        var platform = Make("platform", 21.5f, 5.75f);
        Box(platform, 2, 0.5f).gameObject.layer = 8;
        Set(platform.AddComponent<platformMovement>(), "speed", 1.5f, "childTransform", platform.transform, "transformB", Make("platformEnd", 24.5f, 5.75f).transform);
    }
}
