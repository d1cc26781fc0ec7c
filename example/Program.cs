// The start: plays the engine's part for the scene "Level 1". It builds the scene as its scene file would
// give it, plays one short round through the frames and messages that the engine would send, and prints
// after each step what the scripts did, read from the objects themselves.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;

static class Program
{
    /// <summary>
    /// Counts calls to Build, that is, each load of "Level 1"; the prints show it to prove that a
    /// reload happened.
    /// </summary>
    static int builds;
    /// <summary>
    /// These fields point at the objects of the latest build. Each load destroys every object
    /// before it calls Build, which then overwrites them, so after a reload they refer to the fresh
    /// scene.
    /// </summary>
    static Camera camera;
    static BoardManager board;
    static Controller2D boi;
    static PickUpDestroyer destroyer;
    static HandMovement hand;
    static Lava lava;
    static FjendeController enemy;
    static GameObject pickup, killable, goal;
    static BGspawn spawnBox;
    static magicMissileBtn magic;
    static ReplayButton replay;

    /// <summary>
    /// The GameObject registers itself with Engine and gets its Transform first. AddComponent then
    /// adds whatever T names in [RequireComponent] before adding T.
    /// </summary>
    static T Add<T>(string name, string tag = "Untagged") where T : Component =>
        new GameObject(name) { tag = tag }.AddComponent<T>();

    static T With<T>(Component on) where T : Component => on.gameObject.AddComponent<T>();

    static GameObject Thing(string name, string tag, float x)
    {
        var thing = new GameObject(name) { tag = tag };
        thing.transform.position = new Vector3(x, -1, 0);
        return thing;
    }

    // "Level 1", wired as the inspector would.
    static void Build()
    {
        builds++;
        camera = Add<Camera>("Main Camera", "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);

        board = Add<BoardManager>("Board");
        board.tileMap = With<Tilemap>(board);
        board.tileBase = new TileBase();
        With<GameManager>(board);

        // The floor is 40 wide and 1 high, centred at y -2, so its top lies at y -1.5.
        var floor = Add<BoxCollider2D>("Floor");
        floor.size = new Vector2(40, 1);
        floor.transform.position = new Vector3(0, -2, 0);

        var player = Add<PlayerMovement>("SpriteBoi", "Player");
        // The player is on layer 8 and the mask covers only layer 0, so Physics2D.Raycast skips
        // the player's own boxes and meets the floor, which stays on layer 0.
        player.gameObject.layer = 8;
        player.transform.position = new Vector3(-4, 2, 0);
        // Build adds no Controller2D itself, so this one can only come from AddComponent following
        // [RequireComponent]. The same goes for the BoxCollider2D that is read at the lava.
        boi = player.GetComponent<Controller2D>();
        boi.collisionMask = 1 << 0;
        var animator = player.SpriteBoiAnimator = With<Animator>(player);
        var step = With<AudioSource>(player);
        var jumpUp = player.jumpUp = With<AudioSource>(player);
        player.dust = Add<ParticleSystem>("Dust");
        var controller = With<SpriteBoiController>(player);
        // step and jumpUp are shared by SpriteBoiController and AudioControllerSpriteboi, so one
        // flag for each sound shows the work of both scripts.
        controller.step = step;
        controller.jumpUp = jumpUp;
        var move = With<SpriteBoiMove>(player);
        move.animator = animator;
        move.SpriteBoiRB = With<Rigidbody2D>(player);
        var audio = With<AudioControllerSpriteboi>(player);
        audio.step = step;
        audio.jumpUp = jumpUp;

        hand = Add<HandMovement>("Hand");
        hand.center = player.transform;
        hand.hand = hand.transform;

        lava = Add<Lava>("Lava");
        lava.GameOver = With<AudioSource>(lava);
        lava.lavahot = Add<SpriteRenderer>("LavaHot");
        lava.lavahot.enabled = false;
        lava.lavaCold = Add<SpriteRenderer>("LavaCold");

        var follow = With<FollowBound>(camera);
        follow.target = boi;
        follow.focusAreaSize = new Vector2(3, 5);
        follow.verticalOffset = 1;
        follow.lookSmoothTimeX = follow.verticalSmoothTime = 0.2f;
        follow.Lava = lava.transform;

        enemy = Add<FjendeController>("Fjende");
        With<Animator>(enemy);
        enemy.isKillable = true;
        enemy.monsterDeath = With<AudioSource>(enemy);
        enemy.gameOver = With<AudioSource>(enemy);
        enemy.splatter = Add<ParticleSystem>("Splatter");

        // The three objects sit at x 2, 3 and 9 on y -1, so pickUpPS's printed position shows
        // which of them it moved to.
        pickup = Thing("Pickup", "Pickup", 2);
        killable = Thing("Killable", "Killable", 3);
        goal = Thing("Goal", "Untagged", 9);

        spawnBox = Add<BGspawn>("SpawnBox");
        With<Animator>(spawnBox);
        spawnBox.spawnBox = With<AudioSource>(spawnBox);

        // The destroyer lives on the player's object, so a Contact aimed at it reaches every
        // enabled script on SpriteBoi that has OnCollisionEnter2D.
        destroyer = With<PickUpDestroyer>(player);
        destroyer.SpriteBoi = player.gameObject;
        destroyer.spawner = spawnBox.GetComponent<Animator>();
        destroyer.pickUpSound = With<AudioSource>(player);
        destroyer.monsterDeath = With<AudioSource>(player);
        destroyer.Lava = lava;
        destroyer.ash = Add<ParticleSystem>("Ash");
        destroyer.pickUpPS = Add<ParticleSystem>("PickUpPS");
        destroyer.goalPS = Add<ParticleSystem>("GoalPS");
        spawnBox.Counter = destroyer;

        magic = Add<magicMissileBtn>("MagicHand");
        magic.missileOrigen = player.transform;
        magic.holder = magic.transform;
        magic.magicHand = With<Animator>(magic);
        magic.cam = camera;
        magic.missileCooldown = 1;
        magic.missileRange = 2;
        magic.missileSpeed = 1;
        magic.missileDuration = 1;

        replay = Add<ReplayButton>("ReplayButton");
    }

    /// <summary>
    /// Engine.Reset is never called, so Time.time, and with it the stamp, keeps rising across
    /// reloads.
    /// </summary>
    static void Say(string line) => Console.WriteLine($"[{Time.time:0.00} s] {line}");

    /// <summary>
    /// With normal y 1 the contact counts as a hit from above, as the enemy test expects; with 0 it
    /// counts as a side contact.
    /// </summary>
    static void Contact(Component at, GameObject other, float normalY) =>
        at.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other, contacts = new[] { new ContactPoint2D { normal = new Vector2(0, normalY) } } });

    static void TakePickup()
    {
        Contact(destroyer, pickup, 0);
        // parameters is a plain dictionary, so the reads below need holdProp and cloud to have
        // been set; indexing a name that was never set throws.
        var bools = boi.GetComponent<Animator>().parameters;
        Say($"Pickup: active {pickup.activeSelf}, pickUpSound playing {destroyer.pickUpSound.isPlaying}, pickUpPS at {destroyer.pickUpPS.transform.position}, "
            + $"lava hazard {lava.hazard}, holdProp {bools["holdProp"]}, cloud {destroyer.spawner.parameters["cloud"]}");
    }

    /// <summary>
    /// A little over two seconds of 0.02 s frames covers the delay that the tests expect before a
    /// reload. The extra Frame gives the rebuilt scripts their Awake and Start.
    /// </summary>
    static void LevelBuiltAgain()
    {
        Say($"SpriteBoi active {boi.gameObject.activeSelf}");
        Engine.Run(2.05f);
        Engine.Frame();
        Say($"\"Level 1\" built again: {builds} builds, SpriteBoi back at {boi.transform.position}");
    }

    static void Main()
    {
        // LoadScene only marks the scene as pending: Build runs at the end of the first Frame, so
        // the second Frame is the first to run the new scripts.
        SceneManager.Register("Level 1", Build);
        SceneManager.LoadScene("Level 1");
        Engine.Frame();
        Engine.Frame();
        // The board test expects 15 wall tiles, one for each y from -7 to 7.
        Say($"\"Level 1\" built; board laid: {board.tileMap.tiles.Keys.Count(c => c.x == 0)} wall tiles at x = 0, GameManager.instance set: {GameManager.instance == board.GetComponent<GameManager>()}");

        // At 10 / 600 units a pixel, around the camera at (0, 0), (600, 450) is world (3.33, 2.5).
        Input.mousePosition = new Vector3(600, 450, 0);
        Engine.Frame();
        Say($"mouse at {Input.mousePosition}: the hand's up is {hand.hand.up}");

        // 1.1 s outlasts the 1 s missileCooldown, and the next second covers the 1 s
        // missileDuration.
        Engine.Run(1.1f);
        Say($"after its cooldown the magic hand flies from SpriteBoi {boi.transform.position}: now at {magic.transform.position}");
        Engine.Run(1);
        Say($"magic hand came to rest at {magic.transform.position}");

        // The stub Engine never sends OnMouseOver, so it is sent by hand with the button held. The
        // button is released at once, so later frames see it up.
        Input.mouseButtons[0] = true;
        spawnBox.gameObject.SendMessage("OnMouseOver");
        Input.mouseButtons[0] = false;
        Say($"left button held over the spawn box: Spawn trigger {spawnBox.spawner.parameters["Spawn"]}, spawnBox playing {spawnBox.spawnBox.isPlaying}");

        // Moves down 0.2 a step, one Frame each; the loop stops once collisions.below is set, or
        // after 50 steps, 10 units.
        for (int i = 0; i < 50 && !boi.collisions.below; i++)
        {
            boi.Move(new Vector3(0, -0.2f, 0));
            Engine.Frame();
        }
        Say($"SpriteBoi dropped through Controller2D.Move to {boi.transform.position}, collisions.below {boi.collisions.below}");

        // sprite keeps this build's SpriteBoi; after the replay it refers to a destroyed object,
        // so later steps go through boi.
        var sprite = boi.gameObject;
        // Nothing animates here, so the animation events are sent as messages.
        sprite.SendMessage("OnLanding");
        sprite.SendMessage("CreateDust");
        Say($"OnLanding and CreateDust: holdProp {sprite.GetComponent<Animator>().parameters["holdProp"]}, dust playing {sprite.GetComponent<PlayerMovement>().dust.isPlaying}");
        sprite.SendMessage("FootStep");
        sprite.SendMessage("JumpStart");
        Say($"FootStep and JumpStart: step playing {boi.GetComponent<AudioControllerSpriteboi>().step.isPlaying}, jumpUp playing {boi.GetComponent<SpriteBoiController>().jumpUp.isPlaying}");

        // This walks 6 units by writing the position directly, not through Move; the extra second
        // lets the camera's 0.2 s smoothing settle.
        for (int i = 0; i < 60; i++)
        {
            boi.transform.position += new Vector3(0.1f, 0, 0);
            Engine.Frame();
        }
        Engine.Run(1);
        Say($"SpriteBoi walked to {boi.transform.position}; the camera followed to {camera.transform.position}");

        TakePickup();
        Contact(enemy, sprite, 1);
        Say($"enemy hit from above: state {enemy.GetComponent<Animator>().state}, splatter playing {enemy.splatter.isPlaying}, monsterDeath playing {enemy.monsterDeath.isPlaying}");
        // 0.25 s passes the enemy's destroy delay. !enemy.gameObject is true once the object is
        // destroyed.
        Engine.Run(0.25f);
        Say($"0.2 s later the enemy is destroyed: {!enemy.gameObject}");
        Contact(destroyer, goal, 0);
        Say($"goal: goalPS playing {destroyer.goalPS.isPlaying}, SpriteBoi state {sprite.GetComponent<Animator>().state}, PickUpDestroyer enabled {destroyer.enabled}");

        // The first Frame ends by rebuilding the level, and the second starts the new scripts.
        replay.OnReplayBtnPressed();
        Engine.Frame();
        Engine.Frame();
        Say($"replay button: \"Level 1\" built again ({builds} builds)");

        // These are the rebuilt objects, so this PickUpDestroyer is enabled again.
        Contact(destroyer, killable, 0);
        Say($"Killable: active {killable.activeSelf}, monsterDeath playing {destroyer.monsterDeath.isPlaying}, pickUpPS at {destroyer.pickUpPS.transform.position}, PickUpDestroyer enabled {destroyer.enabled}");
        Contact(enemy, boi.gameObject, 0);
        Say($"side contact with the enemy: gameOver playing {enemy.gameOver.isPlaying}");
        LevelBuiltAgain();

        // The pickup comes first because the lava test kills only with hazard set, which a pickup
        // does.
        TakePickup();
        lava.gameObject.SendMessage("OnTriggerEnter2D", boi.GetComponent<BoxCollider2D>());
        Say($"into the hot lava: GameOver playing {lava.GameOver.isPlaying}, lavahot enabled {lava.lavahot.enabled}, lavaCold enabled {lava.lavaCold.enabled}");
        LevelBuiltAgain();
    }
}
