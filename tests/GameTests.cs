/*
 * Checks each game script against the stub engine: a test builds only the objects and fields one
 * script reads, drives it with Engine.Frame or Engine.Run, Input and hand-made SendMessage calls,
 * then reads back what the stubs recorded, such as Animator state and parameters, isPlaying flags,
 * positions and activeSelf. The constructor resets the engine before every test and registers
 * "Level 1" as a counter rather than a real build, so a scene load shows only as levelBuilds
 * rising. Every test shares the stubs' static state, which is why parallel runs are turned off
 * below.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, through the scripts as the engine joins them.
public class GameTests
{
    /// <summary>
    /// Counts how often the registered "Level 1" builder ran, that is, how many loads the scripts
    /// asked for and Engine.Frame carried out.
    /// </summary>
    int levelBuilds;

    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts from an empty world at time
    /// zero with no input held, and with "Level 1" as the only scene.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        SceneManager.Register("Level 1", () => levelBuilds++);
    }

    static T Add<T>(string name, string tag = "Untagged") where T : Component =>
        new GameObject(name) { tag = tag }.AddComponent<T>();

    /// <summary>
    /// No physics runs, so a collision is made by hand: one contact whose normal is (0, normalY)
    /// against the given object.
    /// </summary>
    static Collision2D Contact(GameObject other, float normalY) =>
        new Collision2D { gameObject = other, contacts = new[] { new ContactPoint2D { normal = new Vector2(0, normalY) } } };

    /// <summary>
    /// Brackets a two-second delay that the step just before started: after 1.9 s of 0.02 s frames
    /// no load has happened, and by about 2.1 s exactly one has. A load happens at the end of the
    /// frame that is due, so a delay of exactly 2 s falls inside this window.
    /// </summary>
    void AssertLevelBuiltAfterTwoSeconds()
    {
        Engine.Run(1.9f);
        Assert.Equal(0, levelBuilds);
        Engine.Run(0.2f);
        Assert.Equal(1, levelBuilds);
    }

    /// <summary>
    /// Each audio source and the splatter sit on objects of their own, so each isPlaying flag shows
    /// one sound alone.
    /// </summary>
    static FjendeController Enemy()
    {
        var enemy = Add<FjendeController>("Fjende");
        enemy.gameObject.AddComponent<Animator>();
        enemy.isKillable = true;
        enemy.monsterDeath = Add<AudioSource>("monsterDeath");
        enemy.gameOver = Add<AudioSource>("gameOver");
        enemy.splatter = Add<ParticleSystem>("splatter");
        return enemy;
    }

    /// <summary>
    /// A player contact with normal y 0.95 counts as a stomp and 0.5 does not. The 0.1 s and 0.25 s
    /// checks place the enemy's delayed Destroy between them. A contact from an untagged "Box"
    /// leaves the enemy untouched even with normal 1, so only the Player tag matters.
    /// </summary>
    [Fact]
    public void EnemyDiesFromAboveAndKillsOnAnyOtherPlayerContact()
    {
        var player = new GameObject("SpriteBoi") { tag = "Player" };
        var stomped = Enemy();
        stomped.gameObject.SendMessage("OnCollisionEnter2D", Contact(player, 0.95f));
        Assert.Equal("EkseDeath", stomped.GetComponent<Animator>().state);
        Assert.True(stomped.splatter.isPlaying && stomped.monsterDeath.isPlaying);
        Engine.Run(0.1f);
        Assert.True(stomped.gameObject);
        Engine.Run(0.15f);
        Assert.False(stomped.gameObject);
        Assert.True(player.activeSelf);

        var other = Enemy();
        other.gameObject.SendMessage("OnCollisionEnter2D", Contact(new GameObject("Box"), 1));
        Assert.Null(other.GetComponent<Animator>().state);
        Assert.False(other.monsterDeath.isPlaying || other.gameOver.isPlaying);

        other.gameObject.SendMessage("OnCollisionEnter2D", Contact(player, 0.5f));
        Assert.False(player.activeSelf);
        Assert.True(other.gameOver.isPlaying);
        Assert.False(other.monsterDeath.isPlaying);
        AssertLevelBuiltAfterTwoSeconds();
    }

    /// <summary>
    /// With hazard unset the trigger does nothing. With hazard set the player object is
    /// deactivated, the hot sprite replaces the cold one, and a reload follows two seconds later.
    /// </summary>
    [Fact]
    public void HotLavaKillsThePlayerAndColdLavaDoesNot()
    {
        var lava = Add<Lava>("Lava");
        lava.GameOver = Add<AudioSource>("GameOver");
        lava.lavahot = Add<SpriteRenderer>("lavahot");
        lava.lavahot.enabled = false;
        lava.lavaCold = Add<SpriteRenderer>("lavaCold");
        var player = Add<BoxCollider2D>("SpriteBoi", "Player");

        lava.gameObject.SendMessage("OnTriggerEnter2D", player);
        Assert.True(player.gameObject.activeSelf);
        Assert.False(lava.GameOver.isPlaying || lava.lavahot.enabled);

        lava.hazard = true;
        lava.gameObject.SendMessage("OnTriggerEnter2D", player);
        Assert.False(player.gameObject.activeSelf);
        Assert.True(lava.GameOver.isPlaying);
        Assert.True(lava.lavahot.enabled);
        Assert.False(lava.lavaCold.enabled);
        AssertLevelBuiltAfterTwoSeconds();
    }

    /// <summary>
    /// cloud starts true and ash holds 30 particles, so the pickup test can see them turned false
    /// and cleared.
    /// </summary>
    static PickUpDestroyer SpriteBoi()
    {
        var boi = Add<PickUpDestroyer>("SpriteBoi", "Player");
        boi.gameObject.AddComponent<Animator>();
        boi.SpriteBoi = boi.gameObject;
        boi.spawner = Add<Animator>("Spawner");
        boi.spawner.SetBool("cloud", true);
        boi.pickUpSound = Add<AudioSource>("pickUpSound");
        boi.monsterDeath = Add<AudioSource>("monsterDeath");
        boi.Lava = Add<Lava>("Lava");
        boi.ash = Add<ParticleSystem>("ash");
        boi.ash.particleCount = 30;
        boi.pickUpPS = Add<ParticleSystem>("pickUpPS");
        boi.goalPS = Add<ParticleSystem>("goalPS");
        return boi;
    }

    /// <summary>
    /// The pickup at (2, 3) must pull pickUpPS to that point. Once the goal contact disables
    /// PickUpDestroyer, SendMessage skips disabled scripts, so the late pickup stays active. A
    /// second, fresh SpriteBoi checks a Killable contact with a side normal of 0: the goal's
    /// effects must not occur there.
    /// </summary>
    [Fact]
    public void PickupsRestoreTheLavaAndTheGoalEndsTheRound()
    {
        var boi = SpriteBoi();
        var animator = boi.GetComponent<Animator>();
        var pickup = new GameObject("Pickup") { tag = "Pickup" };
        pickup.transform.position = new Vector3(2, 3, 0);
        boi.gameObject.SendMessage("OnCollisionEnter2D", Contact(pickup, 1));
        Assert.False(pickup.activeSelf);
        Assert.True(boi.pickUpSound.isPlaying && boi.pickUpPS.isPlaying && boi.Lava.hazard);
        Assert.Equal(pickup.transform.position, boi.pickUpPS.transform.position);
        Assert.Equal(0, boi.ash.particleCount);
        Assert.True(animator.parameters["holdProp"]);
        Assert.False(boi.spawner.parameters["cloud"]);
        Assert.False(boi.goalPS.isPlaying);

        boi.gameObject.SendMessage("OnCollisionEnter2D", Contact(new GameObject("Goal"), 1));
        Assert.True(boi.goalPS.isPlaying);
        Assert.Equal("SBVictory", animator.state);
        Assert.False(boi.enabled);
        var late = new GameObject("Pickup") { tag = "Pickup" };
        boi.gameObject.SendMessage("OnCollisionEnter2D", Contact(late, 1));
        Assert.True(late.activeSelf);

        var killer = SpriteBoi();
        var killable = new GameObject("Killable") { tag = "Killable" };
        killable.transform.position = new Vector3(-4, 1, 0);
        killer.gameObject.SendMessage("OnCollisionEnter2D", Contact(killable, 0));
        Assert.False(killable.activeSelf);
        Assert.True(killer.monsterDeath.isPlaying && killer.pickUpPS.isPlaying);
        Assert.Equal(killable.transform.position, killer.pickUpPS.transform.position);
        Assert.True(killer.enabled && !killer.goalPS.isPlaying);
    }

    /// <summary>
    /// The Frame lets the script fill spawner from its own Animator. The first OnMouseOver comes
    /// with no button held and must change nothing. The 9 s and 10.1 s checks bracket the box's
    /// removal at ten seconds.
    /// </summary>
    [Fact]
    public void SpawnBoxSpawnsWhileTheLeftButtonIsHeldAndGoesAfterTenSeconds()
    {
        var box = Add<BGspawn>("BGspawn");
        var animator = box.gameObject.AddComponent<Animator>();
        box.spawnBox = Add<AudioSource>("spawnBox");
        Engine.Frame();
        Assert.Same(animator, box.spawner);
        box.gameObject.SendMessage("OnMouseOver");
        Assert.Empty(animator.parameters);
        Assert.False(box.spawnBox.isPlaying);

        Input.mouseButtons[0] = true;
        box.gameObject.SendMessage("OnMouseOver");
        Assert.True(animator.parameters["Spawn"]);
        Assert.True(box.spawnBox.isPlaying);
        Engine.Run(9);
        Assert.True(box.gameObject);
        Engine.Run(1.1f);
        Assert.False(box.gameObject);
    }

    /// <summary>
    /// OnReplayBtnPressed only marks the load as pending, so one Frame is needed before the count
    /// reaches 1.
    /// </summary>
    [Fact]
    public void ReplayLoadsTheLevel()
    {
        Add<ReplayButton>("Replay").OnReplayBtnPressed();
        Engine.Frame();
        Assert.Equal(1, levelBuilds);
    }

    [Fact]
    public void StepAndJumpEventsPlayTheirSounds()
    {
        var audio = Add<AudioControllerSpriteboi>("Audio");
        audio.step = Add<AudioSource>("step");
        audio.jumpUp = Add<AudioSource>("jumpUp");
        audio.gameObject.SendMessage("FootStep");
        Assert.True(audio.step.isPlaying);
        Assert.False(audio.jumpUp.isPlaying);
        audio.gameObject.SendMessage("JumpStart");
        Assert.True(audio.jumpUp.isPlaying);

        var controller = Add<SpriteBoiController>("Controller");
        controller.step = Add<AudioSource>("step");
        controller.jumpUp = Add<AudioSource>("jumpUp");
        controller.gameObject.SendMessage("JumpStart");
        Assert.True(controller.jumpUp.isPlaying);
        Assert.False(controller.step.isPlaying);
        // jumpUp is cleared here, so that the FootStep that follows can be seen to play jumpUp as
        // well as step on SpriteBoiController, unlike on AudioControllerSpriteboi.
        controller.jumpUp.isPlaying = false;
        controller.gameObject.SendMessage("FootStep");
        Assert.True(controller.step.isPlaying && controller.jumpUp.isPlaying);
    }

    [Fact]
    public void LandingDropsThePropAndDustPlays()
    {
        var move = Add<SpriteBoiMove>("SpriteBoi");
        move.animator = move.gameObject.AddComponent<Animator>();
        move.animator.SetBool("holdProp", true);
        move.gameObject.SendMessage("OnLanding");
        Assert.False(move.animator.parameters["holdProp"]);

        // PlayerMovement goes on the same object as SpriteBoiMove, so the one CreateDust message
        // reaches whichever of them plays the dust.
        var player = move.gameObject.AddComponent<PlayerMovement>();
        player.dust = Add<ParticleSystem>("dust");
        move.gameObject.SendMessage("CreateDust");
        Assert.True(player.dust.isPlaying);
    }

    [Fact]
    public void HandPointsAwayFromTheMouse()
    {
        // The MainCamera tag is what Camera.main looks for; at (0, 0) with size 5 on 800 by 600
        // pixels, one pixel is 10 / 600 units.
        var camera = Add<Camera>("Main Camera", "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        var hand = Add<HandMovement>("Hand");
        hand.center = new GameObject("Center").transform;
        hand.center.position = new Vector3(1, 1, 0);
        hand.hand = new GameObject("hand").transform;
        Input.mousePosition = new Vector3(640, 0, 0); // world (4, -5): 3 right of and 6 below the center
        Engine.Frame();
        // The offset from the center to the mouse is (3, -6), whose length is √45 ≈ 6.7082, so the
        // unit vector away from the mouse is (-3, 6) / 6.7082.
        Assert.Equal(-3 / 6.7082f, hand.hand.up.x, 3);
        Assert.Equal(6 / 6.7082f, hand.hand.up.y, 3);
        Assert.Equal(0, hand.hand.up.z);
    }

    [Fact]
    public void BoardIsAWallColumnAtXZero()
    {
        var board = Add<BoardManager>("Board");
        board.tileMap = board.gameObject.AddComponent<Tilemap>();
        board.tileBase = new TileBase();
        var manager = board.gameObject.AddComponent<GameManager>();
        Engine.Frame();
        Assert.Same(manager, GameManager.instance);
        Assert.Equal(15, board.tileMap.tiles.Count);
        for (int y = -7; y <= 7; y++)
            Assert.Same(board.tileBase, board.tileMap.tiles[new Vector3Int(0, y, 0)]);
    }

    /// <summary>
    /// (700, 300) is 300 pixels right of centre, at 1/60 unit each, so world (5, 0). This camera is
    /// untagged, so the script must use magic.cam. At 0.9 s the 1 s cooldown still holds the hand
    /// at (5, 5). Just after it, the hand has started on the line y 0 from the origin at x -1
    /// toward x 5, then moves right, and it stays still once its flight ends.
    /// </summary>
    [Fact]
    public void MagicHandFliesTowardTheMouseAfterItsCooldown()
    {
        var camera = Add<Camera>("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        Input.mousePosition = new Vector3(700, 300, 0); // world (5, 0)
        var magic = Add<magicMissileBtn>("MagicHand");
        magic.transform.position = new Vector3(5, 5, 0);
        magic.cam = camera;
        magic.missileOrigen = new GameObject("Origen").transform;
        magic.missileOrigen.position = new Vector3(-1, 0, 0);
        magic.missileCooldown = 1;
        magic.missileRange = 1;
        magic.missileSpeed = 1;
        Engine.Run(0.9f);
        Assert.Equal(new Vector3(5, 5, 0), magic.transform.position);

        Engine.Run(0.2f);
        Vector3 started = magic.transform.position;
        Assert.Equal(0, started.y);
        Assert.InRange(started.x, -0.99f, 4);
        Engine.Run(0.1f);
        Assert.True(magic.transform.position.x > started.x);
        Engine.Run(1);
        Vector3 stopped = magic.transform.position;
        Engine.Run(1);
        Assert.Equal(stopped, magic.transform.position);
    }

    /// <summary>
    /// The focus area is 3 wide, so a move of 0.8 keeps the target inside it and the camera stays
    /// put. A jump to x 4 pushes the target out: one frame in, the 0.1 s smoothing leaves the
    /// camera only partway toward its resting x of 3, and after 2 s it has settled there.
    /// </summary>
    [Fact]
    public void CameraFollowsOnlyWhenTheTargetLeavesTheFocusBox()
    {
        var target = Add<Controller2D>("SpriteBoi");
        var follow = Add<FollowBound>("Camera");
        follow.transform.position = new Vector3(0, 0, -10);
        follow.target = target;
        follow.focusAreaSize = new Vector2(3, 5);
        follow.verticalOffset = 1;
        follow.lookSmoothTimeX = follow.verticalSmoothTime = 0.1f;
        Engine.Run(2);
        AssertNear(new Vector3(0, 3, -10), follow.transform.position); // box centre (0, 2) raised by 1

        target.transform.position = new Vector3(0.8f, 1, 0);
        Engine.Run(1);
        AssertNear(new Vector3(0, 3, -10), follow.transform.position);

        target.transform.position = new Vector3(4, 1, 0);
        Engine.Frame();
        Assert.InRange(follow.transform.position.x, 0.01f, 2.99f);
        Engine.Run(2);
        AssertNear(new Vector3(3, 3, -10), follow.transform.position);
    }

    /// <summary>
    /// Compares each axis to 3 decimal places, since SmoothDamp only approaches its target.
    /// </summary>
    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }

    /// <summary>
    /// The mover is on layer 8 and the mask covers only layer 0. The box at y 1 sits on layer 9, so
    /// the move down passes through it and stops at the floor: its top at -2.5 leaves the mover at
    /// y -2. Going up it stops at 3, under the ceiling's bottom at 3.5. The last move, (1, -0.5),
    /// meets nothing, so it lands exactly at (1, 2.5) with both flags cleared.
    /// </summary>
    [Fact]
    public void MoveStopsAtWhatLiesBelowOrAboveInTheMask()
    {
        var mover = Add<Controller2D>("SpriteBoi");
        mover.gameObject.layer = 8;
        mover.collisionMask = 1 << 0;
        Box("Floor", -3); // top at -2.5
        Box("Ceiling", 4); // bottom at 3.5
        Box("Outside the mask", 1).gameObject.layer = 9;
        Engine.Frame();

        mover.Move(new Vector3(0, -5, 0));
        Assert.Equal(-2, mover.transform.position.y, 4);
        Assert.True(mover.collisions.below);
        mover.Move(new Vector3(0, 10, 0));
        Assert.Equal(3, mover.transform.position.y, 4);
        Assert.True(mover.collisions.above && !mover.collisions.below);
        mover.Move(new Vector3(1, -0.5f, 0));
        Assert.Equal(new Vector3(1, 2.5f, 0), mover.transform.position);
        Assert.False(mover.collisions.above || mover.collisions.below);
    }

    /// <summary>
    /// A box 10 wide and 1 high centred at y, on layer 0 unless the caller changes it.
    /// </summary>
    static BoxCollider2D Box(string name, float y)
    {
        var box = Add<BoxCollider2D>(name);
        box.size = new Vector2(10, 1);
        box.transform.position = new Vector3(0, y, 0);
        return box;
    }
}
