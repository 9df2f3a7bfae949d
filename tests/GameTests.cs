/*
 * Plays the levels headlessly by stepping the engine frame by frame and checks the rules the
 * scripts keep: the control delay, jumping, coins and gold thresholds, hearts, lives, falling,
 * counters, cameras and scenery. Every test starts with Load, which registers and builds a level
 * and then runs its first frame with chosen gold and lives. Run advances whole 0.02 s frames, and
 * Put moves an object directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and the scripts keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's levels through the engine stand-in, one test a job.</summary>
public class GameTests
{
    /// <summary>Loads the level with that gold carried in and three lives, and runs its Start.</summary>
    static GameObject Load(int level, int gold)
    {
        // The first Step only carries out the pending load, because the builder runs at the end of
        // that frame. Awake and Start run in the second Step, so the gold and lives set in between
        // are what Start reads.
        Levels.Register();
        // An axis holds its value across Steps, so any direction left by an earlier test would
        // otherwise carry into this one.
        Input.SetAxis("Horizontal", 0);
        Application.LoadLevel(level);
        Application.Step();
        Stats.gold = gold;
        Stats.life = 3;
        // Time.timeScale is static and scales every Step, so it is put back to 1 before play
        // starts.
        Time.timeScale = 1;
        Application.Step();
        return GameObject.Find("Player");
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            Application.Step();
    }

    static T Get<T>(string name) where T : Component
    {
        // Looking the object up by name each time finds the current one, even after a reload has
        // replaced it.
        return GameObject.Find(name).GetComponent(typeof(T)) as T;
    }

    static void Put(GameObject o, float x, float y)
    {
        o.transform.position = new Vector3(x, y, o.transform.position.z);
    }

    [Fact]
    public void ControlStartsAfterThreeAndAHalfSecondsCapsSpeedAndFlips()
    {
        GameObject player = Load(0, 0);
        Input.SetAxis("Horizontal", 1);
        // Load leaves the clock at 0.04 s. These 170 frames bring it to 3.44 s, still short of 3.5
        // s, and the 10 frames that follow reach 3.64 s.
        Run(170);
        Assert.Equal(0, player.transform.position.x);
        Run(10);
        Assert.True(player.transform.position.x > 0);
        Assert.Equal(5, Get<Rigidbody2D>("Player").velocity.x, 3);
        Input.SetAxis("Horizontal", -1);
        Run(1);
        Assert.False(Get<PlayerControl1>("Player").facingRight);
        Assert.True(player.transform.localScale.x < 0);
    }

    [Fact]
    public void JumpLiftsOnlyFromTheGround()
    {
        GameObject player = Load(0, 0);
        Run(180);
        Input.PressButton("Jump");
        Run(2);
        Rigidbody2D body = Get<Rigidbody2D>("Player");
        Assert.True(body.velocity.y > 0 && player.transform.position.y > 1);
        Assert.Equal(new[] { "Jump" }, Get<Animator>("Player").triggers);
        // Five frames later the player is in the air. A second press must leave it slowing under
        // gravity and must add no second Jump trigger.
        Run(5);
        float rising = body.velocity.y;
        Input.PressButton("Jump");
        Run(2);
        Assert.True(body.velocity.y < rising);
        Assert.Equal(new[] { "Jump" }, Get<Animator>("Player").triggers);
    }

    [Fact]
    public void RunningStageRunsAloneAndGoldScriptCountsCoins()
    {
        GameObject player = Load(1, 49);
        // The loop stops as soon as coin 1, at x 3, is taken, or after 300 frames.
        for (int i = 0; i < 300 && GameObject.Find("Coin 1") != null; i++)
            Run(1);
        // The fiftieth coin of gold brings a fourth life, up from the three that Load set.
        Assert.Equal((50, 4), (Stats.gold, Stats.life));
        Run(200);
        int taken = Enumerable.Range(1, 50).Count(i => GameObject.Find("Coin " + i) == null);
        Assert.True(player.transform.position.x > 10 && taken > 0);
        Assert.Equal(49 + taken, Stats.gold);
    }

    [Fact]
    public void CoinAddsGoldThenALifeAtFiftyAndThreeHeartsAtAHundred()
    {
        GameObject player = Load(0, 49);
        // The player at (2, 1) overlaps coin 1 at (2, 1), since half the sizes sum to 0.75. Coin 2
        // at x 3 is a full 1 away, so it is not touched.
        Put(player, 2, 1);
        Run(1);
        Assert.Equal(50, Stats.gold);
        Assert.Equal(4, Stats.life);
        Assert.Null(GameObject.Find("Coin 1"));
        // At 99 gold, coin 2 takes gold to 100, which brings the hearts to 3.
        Stats.gold = 99;
        Put(player, 3, 1);
        Run(1);
        Assert.Equal(100, Stats.gold);
        Assert.Equal(3, PlayerHealth1.health);
    }

    [Theory]
    [InlineData(99, 2)]
    [InlineData(100, 3)]
    [InlineData(200, 4)]
    [InlineData(300, 5)]
    public void StartingHeartsFollowGoldCarriedIn(int gold, int hearts)
    {
        Load(0, gold);
        Assert.Equal(hearts, PlayerHealth1.health);
    }

    [Fact]
    public void EnemyCostsOneHeartPerPeriod()
    {
        GameObject player = Load(0, 100);
        Run(80);
        Put(player, 55, 1);
        Run(1);
        Assert.Equal(2, PlayerHealth1.health);
        // Moving to x 58 separates the player from the enemy. Coming back two frames after the
        // first hit starts a new collision but costs nothing. After 80 frames, that is 1.6 s, the
        // next touch costs a heart again.
        Put(player, 58, 1);
        Run(1);
        Put(player, 55, 1);
        Run(1);
        Assert.Equal(2, PlayerHealth1.health);
        Put(player, 58, 1);
        Run(80);
        Put(player, 55, 1);
        Run(1);
        Assert.Equal(1, PlayerHealth1.health);
    }

    [Fact]
    public void HitWithNoHeartsCostsALifeAndTheLastLifeRestartsTheGame()
    {
        GameObject player = Load(0, 20);
        Stats.life = 2;
        Run(80);
        PlayerHealth1.health = 0;
        Put(player, 55, 1);
        Run(1);
        Assert.Equal(1, Stats.life);
        Assert.False(Get<Collider2D>("Enemy").enabled);
        // After 105 frames the level has been rebuilt with a new player and keeps its gold. The
        // last life instead resets gold to 0 and lives to 3.
        Run(105);
        Assert.NotSame(player, GameObject.Find("Player"));
        Assert.Equal(20, Stats.gold);
        player = GameObject.Find("Player");
        PlayerHealth1.health = 0;
        Put(player, 55, 1);
        Run(106);
        Assert.NotSame(player, GameObject.Find("Player"));
        Assert.Equal(0, Stats.gold);
        Assert.Equal(3, Stats.life);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EnemyTriggerCostsAHeartEachPeriodWhileInside()
    {
        GameObject player = Load(0, 0);
        Run(80);
        Put(player, 70, 1);
        // Inside the trigger the player first loses a heart from 2 to 1. The next heart goes
        // between 72 and 82 frames after entering, that is between 1.44 s and 1.64 s.
        Run(2);
        Assert.Equal(1, PlayerHealth1.health);
        Run(70);
        Assert.Equal(1, PlayerHealth1.health);
        Run(10);
        Assert.Equal(0, PlayerHealth1.health);
    }

    [Fact]
    public void FallingOutOfTheVideKills()
    {
        GameObject player = Load(0, 0);
        Run(80);
        // x 62 lies in the gap between the strips, which end at 60 and begin at 64.
        Put(player, 62, 1);
        Run(90);
        Assert.Equal(2, Stats.life);
        Assert.False(Get<PlayerControl1>("Player").enabled);
    }

    [Fact]
    public void HeartsShowUntilReachedThenFullOrEmpty()
    {
        Load(0, 0);
        Run(1);
        Assert.Equal("FF---", Program.Hearts());
        PlayerHealth1.health = 4;
        Run(1);
        Assert.Equal("FFFF-", Program.Hearts());
        PlayerHealth1.health = 1;
        Run(1);
        // Hearts already reached stay shown and switch to the empty sprite. A heart never reached,
        // such as the fifth here, stays hidden.
        Assert.Equal("Fooo-", Program.Hearts());
    }

    [Fact]
    public void StatsShowLivesAndGoldAndClampThem()
    {
        Load(0, 7);
        Stats.life = 4;
        Run(1);
        Assert.Equal("X 4", Get<Text>("Lives").text);
        Assert.Equal("X 7", Get<Text>("Gold").text);
        Stats.gold = 400;
        Stats.life = 12;
        Run(1);
        // Gold is held between 0 and 300 and lives between 0 and 9.
        Assert.Equal((300, 9), (Stats.gold, Stats.life));
        Stats.gold = -5;
        Stats.life = -1;
        Run(1);
        Assert.Equal((0, 0), (Stats.gold, Stats.life));
    }

    [Fact]
    public void CamerasFollowThePlayer()
    {
        GameObject player = Load(0, 0);
        Transform camera = GameObject.Find("Camera").transform;
        Put(player, 50, 1);
        Run(1);
        Assert.InRange(camera.position.x, 0.1f, 49);
        // After 300 frames the camera settles on the player's x, limited to the farLeft bound at 0
        // and the farRight bound at 110, while its height stays at 8.5.
        foreach ((float x, float seen) in new[] { (50f, 50f), (-5f, 0f), (115f, 110f) })
        {
            Put(player, x, 1);
            Run(300);
            Assert.Equal(seen, camera.position.x, 0.001f);
            Assert.Equal(8.5f, camera.position.y);
        }
        player = Load(1, 0);
        camera = GameObject.Find("Camera").transform;
        Vector3 start = camera.position;
        Put(player, 20, 1);
        Run(10);
        Assert.True(camera.position.x > start.x && camera.position.x < 20);
        Assert.True(camera.position.y < start.y && camera.position.y >= 0);
    }

    [Fact]
    public void SceneryMovesWrapsByTagAndTurns()
    {
        Load(0, 0);
        GameObject travel = GameObject.Find("TravelUp scenery"), special = GameObject.Find("Spécifique scenery");
        Transform coin = GameObject.Find("Coin 50").transform;
        float turned = coin.eulerAngles.z;
        Put(travel, 29.95f, 10);
        Put(special, 349.95f, 20);
        Run(1);
        // One frame moves scenery 0.1 to the right. That takes TravelUp past 30 and Spécifique
        // past 350, where they reappear at -20 and -50. Once untagged, the object only moves.
        Assert.Equal((-20f, -50f), (travel.transform.position.x, special.transform.position.x));
        Assert.Equal(turned + 5, coin.eulerAngles.z, 3);
        travel.tag = "Untagged";
        Put(travel, 40, 10);
        Run(1);
        Assert.Equal(40.1f, travel.transform.position.x, 3);
    }
}
