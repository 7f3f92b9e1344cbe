using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, then the rules they rest on, played on the example's scenes with
/// frames, keys, clicks and contact messages, as the host plays them.
/// </summary>
public class JobTests
{
    readonly GameObject hero;
    readonly player Player;
    readonly Animator animator;
    readonly Rigidbody2D body;
    readonly Image healthFill;
    /// <summary>
    /// A collider whose object carries the kunai tag, sent by hand as the other side of trigger
    /// messages to stand for a thrown kunai hitting something.
    /// </summary>
    readonly BoxCollider2D kunaiHit = new GameObject("kunai", false) { tag = "ninjaKunai" }.AddComponent<BoxCollider2D>();

    public JobTests()
    {
        // Coins and the lock1 key are read from prefs, so clearing them keeps one test's saves out
        // of the next.
        PlayerPrefs.DeleteAll();
        Load("forest");
        hero = GameObject.Find("player");
        Player = player.Instance;
        healthFill = GameObject.Find("healthBar").GetComponent<Image>();
        animator = hero.GetComponent<Animator>();
        body = hero.GetComponent<Rigidbody2D>();
        Play(60);
    }

    static void Load(string scene)
    {
        // Registers the scenes before each load; the single frame after it runs the new scene once
        // before the caller looks objects up.
        Program.Register();
        SceneManager.LoadScene(scene);
        Play(1);
    }

    static void Play(int frames, params KeyCode[] keys)
    {
        // Each frame is a fixed 1/60 s with the same keys held, so a frame count divided by 60
        // gives seconds: 80 frames is about 1.33 s.
        for (int i = 0; i < frames; i++) Engine.Frame(1 / 60f, keys);
    }

    static bool Until(Func<bool> condition, int frames)
    {
        // The condition is checked before each frame and once more after the last, so one that
        // turns true on the final frame still counts.
        for (int i = 0; i < frames && !condition(); i++) Play(1);
        return condition();
    }

    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    [Fact]
    public void RunAndFace()
    {
        Play(1, KeyCode.LeftArrow);
        Assert.Equal(-5, body.velocity.x);
        Assert.Equal(1, animator.GetFloat("speed"));
        Assert.True(hero.transform.localScale.x < 0);
        Play(1, KeyCode.RightArrow);
        Assert.Equal(5, body.velocity.x);
        Assert.True(hero.transform.localScale.x > 0);

        Player.BtnMove(-1);
        Play(1);
        Assert.True(hero.transform.localScale.x < 0);
        // Button movement eases in: the velocity after one frame is kept, and thirty frames later
        // it must be at least 1 faster leftward yet no faster than the keyboard's 5.
        float eased = body.velocity.x;
        Play(30);
        Assert.InRange(body.velocity.x, -5, eased - 1);
        Player.BtnStopMove();
        Play(1);
        Assert.Equal(0, body.velocity.x);
    }

    [Fact]
    public void JumpAndLandOncePerLanding()
    {
        Play(1, KeyCode.Space);
        Assert.Equal("jump", animator.state);
        // A lower bound rather than exactly 12: a frame has run since the key, while BtnJump at
        // the end is read with no frame in between and gives 12.
        Assert.True(body.velocity.y > 11);
        Assert.True(GameObject.Find("jumpSound").GetComponent<AudioSource>().isPlaying);
        Play(20);
        Assert.Equal(1, animator.GetLayerWeight(1));
        Assert.True(body.velocity.y > 0);
        // Space again while still rising must not jump a second time, so the velocity stays below
        // 11.
        Play(1, KeyCode.Space);
        Assert.True(body.velocity.y < 11);
        Play(10);
        Assert.Equal(10, hero.layer);
        Assert.Equal("land", animator.state);

        Play(60);
        Assert.True(Player.OnGround);
        Assert.Equal(0, animator.GetLayerWeight(1));
        Assert.Equal(0, hero.layer);
        // Lifting the hero 3 units leaves it in the air after 10 frames, where Space must not jump
        // and the fall goes on.
        hero.transform.position += new Vector3(0, 3);
        Play(10);
        Play(1, KeyCode.Space);
        Assert.True(body.velocity.y < 0);
        Play(60);
        Player.BtnJump();
        Assert.Equal(12, body.velocity.y);
    }

    [Fact]
    public void AttackSlideAndThrowAKunaiThatTheCameraEdgeDestroys()
    {
        Play(1, KeyCode.LeftShift);
        Assert.Equal("attack", animator.state);
        Play(20);
        Play(1, KeyCode.RightArrow, KeyCode.LeftControl);
        Assert.Equal("slide", animator.state);
        Play(20);

        Play(1, KeyCode.V);
        Assert.True(hero.GetComponent<AudioSource>().isPlaying);
        var knife = GameObject.FindGameObjectsWithTag("ninjaKunai")[0];
        float x = knife.transform.position.x;
        Play(10);
        // Ten frames at 12 units a second: 10 × 12 / 60 = 2 units along x, compared to two decimal
        // places.
        Assert.Equal(x + 10 * 12 / 60f, knife.transform.position.x, 2);
        // After 350 more frames no object with the kunai tag remains.
        Play(350);
        Assert.Equal(0, Count("ninjaKunai"));
    }

    [Fact]
    public void CoinsAreCountedSavedAndGone()
    {
        Play(20, KeyCode.RightArrow);
        Assert.Equal(1, PlayerPrefs.GetInt("coins"));
        Assert.Equal("1", GameObject.Find("coinText").GetComponent<Text>().text);
        Assert.Equal(1, Count("coin"));

        // The menu shows the count read back from prefs, so the coin outlives the scene.
        Load("menu");
        Assert.Equal("1", GameObject.Find("coinText").GetComponent<Text>().text);
    }

    [Fact]
    public void DamageCostsTenThenImmortalUntilDeadDropsTheEnemiesTargets()
    {
        var sword = GameObject.Find("enemySword").GetComponent<BoxCollider2D>();
        var sprite = hero.GetComponent<SpriteRenderer>();
        var foe = GameObject.Find("enemy").GetComponent<enemyWOThrow>();
        hero.SendMessage("OnTriggerEnter2D", sword);
        Play(1);
        // Health starts at 30 and a hit costs 10: the bar fills to 20 / 30, compared to three
        // decimals.
        Assert.Equal(20 / 30f, healthFill.fillAmount, 3);
        Assert.Equal("damage", animator.state);
        Assert.False(sprite.enabled);
        // A second hit with no frame in between changes nothing.
        hero.SendMessage("OnTriggerEnter2D", sword);
        Assert.Equal(20 / 30f, healthFill.fillAmount, 3);
        Play(80);
        Assert.True(sprite.enabled);

        // Two more hits 80 frames apart take health to 10 and then to 0; the enemy gets the hero
        // as target just before the last so the death can be seen to clear it.
        hero.SendMessage("OnTriggerEnter2D", sword);
        Play(80);
        foe.Target = hero;
        hero.SendMessage("OnTriggerEnter2D", sword);
        Play(1);
        Assert.Equal(0, healthFill.fillAmount);
        Assert.Equal("dead", animator.state);
        Assert.Null(foe.Target);
    }

    [Fact]
    public void FallDeathShowsTheAdThenTheUiAndDontGiveUpRevives()
    {
        // Console output is captured to count the " shown" lines the game prints, and restored in
        // finally so a failed assert leaves later tests printing normally.
        var stdout = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            hero.transform.position = new Vector3(21, -14);
            Play(170);
            // Split gives one more piece than there are matches, so minus one is the count:
            // exactly one " shown" over 170 frames.
            Assert.Equal(1, printed.ToString().Split(" shown").Length - 1);
            Assert.Null(GameObject.Find("ui"));
            Play(20);
            Assert.NotNull(GameObject.Find("ui"));
        }
        finally
        {
            Console.SetOut(stdout);
        }
        // The hit lowers health before reviving, so the full bar afterwards shows dontGiveUp
        // restoring it.
        hero.SendMessage("OnTriggerEnter2D", GameObject.Find("enemySword").GetComponent<BoxCollider2D>());
        Player.dontGiveUp();
        Assert.Null(GameObject.Find("ui"));
        // Assert.Equal goes through the stub's Equals, which allows 1e-5, so small float errors in
        // the revive point still match.
        Assert.Equal(new Vector3(-0.1f, 7.9f), hero.transform.position);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(1, healthFill.fillAmount);
    }

    [Fact]
    public void EnemyWithoutThrowPatrolsChasesAttacksAndDropsTheTargetAtAnEdge()
    {
        var foe = GameObject.Find("enemy");
        var enemy = foe.GetComponent<enemyWOThrow>();
        // Both bounds start at the enemy's spawn x of 12; the ranges then demand movement both
        // ways, at least 0.1 and at most 4.1 units from it.
        float least = 12, most = 12;
        for (int i = 0; i < 600; i++)
        {
            Play(1);
            least = Math.Min(least, foe.transform.position.x);
            most = Math.Max(most, foe.transform.position.x);
        }
        Assert.InRange(least, 7.9f, 11.9f);
        Assert.InRange(most, 12.1f, 16.1f);

        // With the hero 1.2 units to its left, the enemy must take it as target, face left and
        // attack within 120 frames.
        hero.transform.position = foe.transform.position + new Vector3(-1.2f, 0);
        Assert.True(Until(() => foe.GetComponent<Animator>().state == "attack", 120));
        Assert.Same(hero, enemy.Target);
        Assert.True(foe.transform.localScale.x < 0);

        hero.transform.position = new Vector3(-5, 7);
        Play(2);
        // The enemy is put near x = 8, its left bound above, with the hero 3 units beyond; it
        // keeps the target one frame, then drops it while staying within 0.1 of 8.
        foe.transform.position = new Vector3(8.5f, 7);
        hero.transform.position = new Vector3(5.5f, 7);
        Play(1);
        Assert.Same(hero, enemy.Target);
        Assert.True(Until(() => enemy.Target == null, 120));
        Assert.InRange(foe.transform.position.x, 7.9f, 8.1f);
        // A kunai hit, with no frame played, makes the hero its target again.
        foe.SendMessage("OnTriggerEnter2D", kunaiHit);
        Assert.Same(hero, enemy.Target);
    }

    [Fact]
    public void EnemyDropsOneCoinADeathAndRespawnsWithTenHealth()
    {
        var foe = GameObject.Find("enemy");
        foe.SendMessage("OnTriggerEnter2D", kunaiHit);
        foe.SendMessage("OnTriggerEnter2D", kunaiHit);
        // Two kunai hits leave the enemy alive and silent; the fourth plays its sound, drops a
        // coin two units above it and sets dead.
        Assert.False(foe.GetComponent<AudioSource>().isPlaying);
        foe.SendMessage("OnTriggerEnter2D", kunaiHit);
        foe.SendMessage("OnTriggerEnter2D", kunaiHit);
        Assert.True(foe.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(3, Count("coin"));
        Assert.Equal(foe.transform.position.y + 2, GameObject.Find("coin(Clone)").transform.position.y);
        Assert.True(foe.GetComponent<Animator>().GetBool("dead"));

        // One frame is enough to respawn at (12, 7); after it a single hit drops a fourth coin,
        // where the first death took four hits.
        Play(1);
        Assert.Equal(new Vector3(12, 7), foe.transform.position);
        foe.SendMessage("OnTriggerEnter2D", kunaiHit);
        Assert.Equal(4, Count("coin"));
    }

    [Fact]
    public void EnemyWithThrowThrowsChasesFightsAndIdlesWhenTheTargetIsLost()
    {
        var foe = GameObject.Find("thrower");
        // From 7 units away the first response is a thrown knife within 90 frames, then it closes
        // in to attack within 300.
        hero.transform.position = new Vector3(foe.transform.position.x - 7, 7);
        var animator = foe.GetComponent<Animator>();
        Assert.True(Until(() => Count("enemyKnife") == 1, 90));
        Assert.Same(hero, foe.GetComponent<enemy>().Target);
        Assert.True(Until(() => animator.state == "attack", 300));

        hero.transform.position = foe.transform.position + new Vector3(-5, 0);
        Assert.True(Until(() => animator.state == "throw", 5));
        // Moving the hero far off loses the target within three frames and the enemy stops.
        hero.transform.position = new Vector3(15, 7);
        Play(3);
        Assert.Null(foe.GetComponent<enemy>().Target);
        Assert.Equal(0, animator.GetFloat("speed"));
    }

    [Fact]
    public void PlatformCarriesThePlayerUntilItLeaves()
    {
        var platform = GameObject.Find("platform").transform;
        hero.transform.position = platform.position + new Vector3(0, 1.3f);
        Play(30);
        Assert.Same(platform, hero.transform.parent);
        Assert.Equal(9, hero.layer);
        // The offset from the platform holds to three decimals over 30 more frames, so the hero
        // keeps its place on the platform as its child.
        float offset = hero.transform.position.x - platform.position.x;
        Play(30);
        Assert.Equal(offset, hero.transform.position.x - platform.position.x, 3);

        // Moved off, the hero has no parent again within two frames.
        hero.transform.position = new Vector3(15, 7);
        Play(2);
        Assert.Null(hero.transform.parent);
    }

    [Fact]
    public void PlayerPassesThroughTheFence()
    {
        // Holding left for 80 frames, the hero must end beyond x = -5.5.
        Play(80, KeyCode.LeftArrow);
        Assert.True(hero.transform.position.x < -5.5f);
    }

    [Fact]
    public void SwordHitsOnceThenItsColliderIsOff()
    {
        var sword = GameObject.Find("enemySword");
        // Contacts here come from the physics step, not sent messages: after two frames the
        // sword's collider is off, and a hundred more frames on it cost only the one hit of 10.
        hero.transform.position = sword.transform.position;
        Play(2);
        Assert.False(sword.GetComponent<BoxCollider2D>().enabled);
        Play(100);
        Assert.Equal(20 / 30f, healthFill.fillAmount, 3);
    }

    [Fact]
    public void GlareAfterFiveSecondsInTheStateEveryFrameAndAgainAfterEachEntry()
    {
        // The second pass starts with another attack and must wait the full time again, so the
        // timer restarts on each entry rather than running on.
        for (int entry = 0; entry < 2; entry++)
        {
            Play(1, KeyCode.LeftShift);
            Play(20);
            // 1 + 20 + 270 = 291 frames, about 4.85 s, is still short of five seconds; 30 more,
            // 321 frames or 5.35 s, pass it.
            Play(270);
            Assert.False(animator.GetBool("glare"));
            Play(30);
            Assert.True(animator.GetBool("glare"));
            // Cleared by hand, glare is set again one frame later, so it is raised every frame
            // past five seconds.
            animator.ResetTrigger("glare");
            Play(1);
            Assert.True(animator.GetBool("glare"));
            animator.ResetTrigger("glare");
        }
    }

    [Fact]
    public void ForestIsUnlockedForMoreThan3000Coins()
    {
        PlayerPrefs.SetInt("coins", 3000);
        Load("menu");
        var coins = GameObject.Find("coinText").GetComponent<Text>();
        Assert.Equal("3000", coins.text);
        Assert.NotNull(GameObject.Find("forestLockButton"));
        Assert.NotNull(GameObject.Find("background1"));
        // Exactly 3000 is not enough: Lock1 leaves the forest locked and takes no coins.
        GameObject.Find("levelSelect").SendMessage("Lock1", null);
        Assert.Null(GameObject.Find("forestButton"));
        Assert.Equal(3000, PlayerPrefs.GetInt("coins"));

        PlayerPrefs.SetInt("coins", 3001);
        GameObject.Find("levelSelect").SendMessage("Lock1", null);
        // 3001 − 3000 = 1: the unlock costs 3000 coins and the text updates at once.
        Assert.Equal("1", coins.text);
        Assert.NotNull(GameObject.Find("forestButton"));
        Assert.Null(GameObject.Find("forestLockButton"));
        Assert.Null(GameObject.Find("background1"));
        // Reloading keeps the forest open, so the unlock is saved; the next test opens it by
        // setting lock1 directly.
        Load("menu");
        Assert.NotNull(GameObject.Find("forestButton"));
    }

    [Fact]
    public void ForestButtonLoadsTheForest()
    {
        PlayerPrefs.SetInt("lock1", 1);
        Load("menu");
        GameObject.Find("forestButton").GetComponent<loadScene>().Loadscene();
        Assert.Equal("forest", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("player"));
    }

    [Fact]
    public void KnifeIsThrownFromTheGroundWithZeroAndFromTheAirWithOne()
    {
        // The argument must match where the hero is: 0 throws only on the ground and 1 only in the
        // air, and a mismatch spawns nothing.
        Player.throwKnife(1);
        Assert.Equal(0, Count("ninjaKunai"));
        Player.throwKnife(0);
        Assert.Equal(1, Count("ninjaKunai"));
        Play(1, KeyCode.Space);
        Play(5);
        Player.throwKnife(0);
        Assert.Equal(1, Count("ninjaKunai"));
        Player.throwKnife(1);
        Assert.Equal(2, Count("ninjaKunai"));
    }

    [Fact]
    public void SlideOnlyWhenMovingAndGrounded()
    {
        Player.BtnSlide();
        Assert.False(animator.GetBool("slide"));
        Play(1, KeyCode.Space);
        // Jumping and running right for five frames leaves the hero moving but in the air, so
        // still no slide.
        Play(5, KeyCode.RightArrow);
        Player.BtnSlide();
        Assert.False(animator.GetBool("slide"));
        // Sixty more frames running let the hero land, and moving on the ground is the one case
        // that slides.
        Play(60, KeyCode.RightArrow);
        Player.BtnSlide();
        Assert.True(animator.GetBool("slide"));
    }
}
