/*
 * Builds each level's scene in code and registers the builders. Register names layer 8 Ground and
 * puts PlatformLevel and RunningStage into Application.levels. A later Application.LoadLevel runs
 * one of them. Each builder places ground strips, coins, the player, a camera and counters through
 * the small helpers below, then fills the public fields of the scripts it adds. Register has to
 * run before any builder, because Ground looks its layer up by name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of loading a scene: each level is built in code from the scripts, set as a
/// scene would set them. Blank placeholders stand for sprites, clips and effect prefabs.
/// </summary>
public static class Levels
{
    public static void Register()
    {
        // Without this entry, LayerMask.NameToLayer("Ground") finds nothing in the table and
        // returns -1.
        LayerMask.layers[8] = "Ground";
        // The array index is the level number, so LoadLevel(0) builds PlatformLevel and
        // LoadLevel(1) builds RunningStage.
        Application.levels = new System.Action[] { PlatformLevel, RunningStage };
    }

    /// <summary>Level 0: coins, two enemies, a gap in the ground, the hearts and both counters.</summary>
    static void PlatformLevel()
    {
        // The two solid strips span x -10 to 60 and x 64 to 120, which leaves a gap 4 wide between
        // 60 and 64.
        Ground(25, 70);
        Ground(92, 56);
        // Coin i sits at x = i + 1, so coin 1 is at 2 and coin 50 at 51, all at y 1.
        for (int i = 1; i <= 50; i++)
            Coin(i, 1 + i);
        GameObject player = Player(0);
        // The script fields are set before the next Application.Step, which is when Awake and
        // Start first run, so those methods already see these values.
        PlayerHealth1 health = player.AddComponent<PlayerHealth1>();
        health.prefabHits = new GameObject[] { new GameObject("hitEffect") };
        health.prefabGolds = new GameObject[] { new GameObject("goldEffect") };
        health.ouchClips = new AudioClip[] { new AudioClip("ouch") };
        health.dyingClips = new AudioClip[] { new AudioClip("dying") };
        health.healthUpClip = new AudioClip("healthUp");
        health.lifeUpClip = new AudioClip("lifeUp");

        // Box makes triggers, so this enemy is turned solid here and gets OnCollisionEnter2D when
        // touched. The 2 by 2 EnemyTrigger keeps getting trigger enter and stay messages instead.
        Box("Enemy", "Enemy", 55, 1, 1, 1).isTrigger = false;
        Box("EnemyTrigger", "Enemy", 70, 1.5f, 2, 2);
        Box("Vide", "Vide", 55, 15, 150, 50);

        // farLeft stays at the origin, so the two bounds handed to Custom2DCamera sit at x 0 and x
        // 110.
        GameObject camera = Camera(8.5f);
        Custom2DCamera follow = camera.AddComponent<Custom2DCamera>();
        follow.target = player.transform;
        follow.farLeft = new GameObject("farLeft").transform;
        follow.farRight = new GameObject("farRight").transform;
        follow.farRight.position = new Vector3(110, 0, 0);

        Counter("Lives").tag = "Spécifique";
        Counter("Gold");
        // All five hearts share these two sprites, and Program.Hearts tells them apart only by the
        // name full.
        Sprite full = new Sprite("full"), empty = new Sprite("empty");
        Coeur1 heart1 = Heart(1).AddComponent<Coeur1>();
        heart1.coeur = full;
        heart1.coeurVide = empty;
        Coeur2 heart2 = Heart(2).AddComponent<Coeur2>();
        heart2.coeur = full;
        heart2.coeurVide = empty;
        Coeur3 heart3 = Heart(3).AddComponent<Coeur3>();
        heart3.coeur = full;
        heart3.coeurVide = empty;
        Coeur4 heart4 = Heart(4).AddComponent<Coeur4>();
        heart4.coeur = full;
        heart4.coeurVide = empty;
        Coeur5 heart5 = Heart(5).AddComponent<Coeur5>();
        heart5.coeur = full;
        heart5.coeurVide = empty;
        Scenery("TravelUp", 10);
        Scenery("Spécifique", 20);
    }

    /// <summary>Level 1: the player runs right on its own and GoldScript counts the coins.</summary>
    static void RunningStage()
    {
        // This single strip spans x -10 to 2010. Coin i sits at x = 1 + 2i, from 3 up to 101.
        Ground(1000, 2020);
        for (int i = 1; i <= 50; i++)
            Coin(i, 1 + 2 * i);
        // Player has already attached PlayerControl1, so the lookup finds it, and the flag is set
        // before that script's Start runs.
        GameObject player = Player(0);
        (player.GetComponent(typeof(PlayerControl1)) as PlayerControl1).isRunningStage = true;
        GoldScript gold = player.AddComponent<GoldScript>();
        gold.prefabGolds = new GameObject[] { new GameObject("goldEffect") };
        gold.healthUpClip = new AudioClip("healthUp");
        gold.lifeUpClip = new AudioClip("lifeUp");
        GameObject camera = Camera(1);
        camera.AddComponent<CameraScript>().target = player.transform;
        Counter("Gold");
    }

    /// <summary>
    /// The player starts at y 1 with the default 1 by 1 collider, so its bottom at 0.5 rests on the
    /// ground's top at 0.5.
    /// </summary>
    static GameObject Player(float x)
    {
        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(x, 1, 0);
        player.AddComponent<Collider2D>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        GameObject groundCheck = new GameObject("groundCheck");
        groundCheck.transform.parent = player.transform;
        // This offset of 0.6 below the centre puts the check at y 0.4 while the player stands at y
        // 1, just inside the ground box.
        groundCheck.transform.localPosition = new Vector3(0, -0.6f, 0);
        PlayerControl1 control = player.AddComponent<PlayerControl1>();
        control.jumpClips = new AudioClip[] { new AudioClip("jump") };
        control.jumpForce = 400;
        return player;
    }

    /// <summary>
    /// Every box starts as a trigger, centred on (x, y) and sized width by height. Callers that
    /// need a solid box set isTrigger back to false on the returned collider.
    /// </summary>
    static Collider2D Box(string name, string tag, float x, float y, float width, float height)
    {
        GameObject box = new GameObject(name);
        box.tag = tag;
        box.transform.position = new Vector3(x, y, 0);
        Collider2D collider = box.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = true;
        return collider;
    }

    static void Ground(float x, float width)
    {
        // The ground is 1 high and centred at y 0, so its top is at 0.5.
        Collider2D ground = Box("Ground", "Untagged", x, 0, width, 1);
        ground.isTrigger = false;
        ground.gameObject.layer = LayerMask.NameToLayer("Ground");
    }

    static void Coin(int number, float x)
    {
        // The coin's name carries its number, so the tests can tell a coin was taken when that
        // name is no longer found.
        Box("Coin " + number, "Gold", x, 1, 0.5f, 0.5f).gameObject.AddComponent<Rotation>();
    }

    static GameObject Camera(float height)
    {
        GameObject camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, height, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    static GameObject Counter(string name)
    {
        GameObject counter = new GameObject(name);
        counter.AddComponent<Text>();
        counter.AddComponent<Stats>();
        return counter;
    }

    static GameObject Heart(int number)
    {
        // The names Heart1 to Heart5 are what Program.Hearts and State look up.
        GameObject heart = new GameObject("Heart" + number);
        heart.AddComponent<Image>();
        return heart;
    }

    static void Scenery(string tag, float height)
    {
        GameObject scenery = new GameObject(tag + " scenery");
        scenery.tag = tag;
        scenery.transform.position = new Vector3(0, height, 0);
        scenery.AddComponent<Translation>();
    }
}
