/*
 * Runs single game components in small hand-built scenes, stepping the engine frame by frame. It
 * checks positions, velocities, tags, mesh sizes and console output. Each test builds only the
 * objects it needs, because the constructor resets the engine and xUnit makes a fresh instance for
 * each test.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// The liquid, sound, black hole, stage edge, residue, aim and follower, each in a scene of its own.
/// </summary>
public class SceneTests
{
    public SceneTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void LiquidSurfaceWavesAndMovesAwayFromAPlayer()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        GameManager game = new GameObject("Game").AddComponent<GameManager>();
        game.Player1 = new GameObject("Player 1").AddComponent<PlayerController>();
        game.Player2 = new GameObject("Player 2").AddComponent<PlayerController>();
        // Both players start 20 units out on either side, far from the surface, so the first
        // checks see only its waving.
        game.Player1.transform.position = new Vector3(-20f, 0f, 0f);
        game.Player2.transform.position = new Vector3(20f, 0f, 0f);

        GameObject liquid = new GameObject("Liquid");
        BezierRenderer bezierRenderer = liquid.AddComponent<BezierRenderer>();
        bezierRenderer.lineRenderer = liquid.AddComponent<LineRenderer>();
        BezierLiquid surface = liquid.AddComponent<BezierLiquid>();
        surface.bezierRenderer = bezierRenderer;
        GameObject body = new GameObject("Liquid Body");
        body.AddComponent<MeshFilter>();
        surface.liquidMesh = body.AddComponent<LiquidMeshGenerator>();
        surface.GetMousePosition(new InputAction.CallbackContext(new Vector2(300f, 200f)));

        Scene.Run(10);
        float early = bezierRenderer.ControlPoints[6].y;
        Scene.Run(140);
        Vector3 anchor = bezierRenderer.ControlPoints[6];
        Assert.NotEqual(early, anchor.y, 2);
        Assert.Equal(2f, anchor.x);
        // The three default waves add up to at most 1.62 above or below the rest line.
        foreach (Vector3 point in bezierRenderer.ControlPoints)
        {
            Assert.InRange(point.y, -2f, 2f);
        }

        game.Player1.transform.position = anchor + new Vector3(0.5f, 0f, 0f);
        Scene.Run(3);
        // Player 1 is put half a unit to the right of point 6, and within three frames that point
        // must have moved left by more than 0.4.
        Assert.True(bezierRenderer.ControlPoints[6].x < 1.6f);

        LineRenderer line = bezierRenderer.lineRenderer;
        Mesh mesh = body.GetComponent<MeshFilter>().mesh;
        Assert.Equal(200, line.positionCount);
        // There are two vertices per line point: vertex 2i is line point i, and vertex 2i + 1 sits
        // under it at y = -5, so point 120 gives vertices 240 and 241. The 200 points leave 199
        // gaps, each filled by two triangles of 3 indices.
        Assert.Equal(400, mesh.vertices.Length);
        Assert.Equal(199 * 6, mesh.triangles.Length);
        Assert.Equal(line.GetPosition(120), mesh.vertices[240]);
        Assert.Equal(new Vector3(line.GetPosition(120).x, -5f, 0f), mesh.vertices[241]);
    }

    [Fact]
    public void MusicSourceGetsTheTrackAndClipsArePlayed()
    {
        GameObject host = new GameObject("Audio");
        AudioSource music = host.AddComponent<AudioSource>();
        AudioManager audio = host.AddComponent<AudioManager>();
        audio.musicSource = music;
        audio.menuMusic = new AudioClip { name = "menu" };
        audio.gameMusic = new AudioClip { name = "battle" };
        audio.jump = new AudioClip { name = "jump" };

        audio.PlayMenuMusic();
        Assert.Same(audio.menuMusic, music.clip);
        audio.PlayBattleMusic();
        Assert.Same(audio.gameMusic, music.clip);
        // Playing a clip is seen through the console, whose text must hold the clip's name.
        Assert.Contains("jump", Scene.Printed(() => audio.PlayClip(audio.jump)));
    }

    [Fact]
    public void PlayClipIgnoresAMissingClip()
    {
        AudioManager audio = new GameObject("Audio").AddComponent<AudioManager>();

        // explosion was never set, so PlayClip gets null and must print nothing.
        Assert.Equal("", Scene.Printed(() => audio.PlayClip(audio.explosion)));
    }

    [Fact]
    public void BlackHolePullsOnlyPlayers()
    {
        new GameObject("Black Hole").AddComponent<BlackHole>().SetAttractionForce(3f);
        GameObject player = Scene.Body("Player", 3f, 0f);
        player.tag = "Player";
        GameObject rock = Scene.Body("Rock", 3f, 1f);

        // The hole stays at the origin. Five frames of 0.02 s give the untagged rock only gravity,
        // -9.81 × 0.1 = -0.981, and no sideways speed. The tagged player must move left toward the
        // hole with no vertical speed.
        Scene.Run(5);
        Rigidbody2D pulled = player.GetComponent<Rigidbody2D>();
        Assert.True(pulled.velocity.x < -0.5f);
        Assert.Equal(0f, pulled.velocity.y, 3);
        Rigidbody2D falling = rock.GetComponent<Rigidbody2D>();
        Assert.Equal(0f, falling.velocity.x);
        Assert.Equal(-9.81f * 0.1f, falling.velocity.y, 3);
    }

    [Fact]
    public void FallingBelowTheStageDestroysTheObject()
    {
        // The body starts below the stage. One frame must leave it alive, and thirty more must see
        // it destroyed.
        GameObject potion = Scene.Body("Potion", 0f, -5.5f);
        potion.AddComponent<DestroyOnStageLeave>();

        Scene.Run(1);
        Assert.True(potion != null);
        Scene.Run(30);
        Assert.True(potion == null);
    }

    [Fact]
    public void ResidueSticksToTheFloorAndDecays()
    {
        GameObject floor = new GameObject("Floor");
        floor.layer = 3;
        floor.transform.position = new Vector3(0f, -1f, 0f);
        floor.AddComponent<CircleCollider2D>();
        // Floor and drop each have radius 0.5 and centres 1.5 apart, so they touch once the drop
        // has fallen 0.5. After n steps it has fallen 9.81 × 0.02² × n(n + 1) / 2, which first
        // passes 0.5 at n = 16 (0.534), inside 25 frames.
        GameObject drop = Scene.Body("Residue", 0f, 0.5f);
        drop.AddComponent<ResidueLogic>().decayTime = 1f;
        Rigidbody2D body = drop.GetComponent<Rigidbody2D>();

        Scene.Run(25);
        // Both checks hold together: the Rigidbody2D was made kinematic and then destroyed, and ==
        // null reports it destroyed while its fields stay readable.
        Assert.True(body.isKinematic);
        Assert.True(body == null);
        Assert.True(drop.GetComponent<CircleCollider2D>().isTrigger);
        Assert.Equal("Residue", drop.tag);
        float x = drop.transform.position.x;
        floor.transform.position += new Vector3(1f, 0f, 0f);
        Assert.Equal(x + 1f, drop.transform.position.x);

        Scene.Run(30);
        Assert.True(drop == null);
    }

    [Fact]
    public void ResidueOnAnotherLayerStaysLoose()
    {
        // This floor stays on the default layer, so the same contact must leave the drop dynamic,
        // solid and untagged.
        GameObject floor = new GameObject("Floor");
        floor.transform.position = new Vector3(0f, -1f, 0f);
        floor.AddComponent<CircleCollider2D>();
        GameObject drop = Scene.Body("Residue", 0f, 0.5f);
        drop.AddComponent<ResidueLogic>().decayTime = 1f;

        Scene.Run(25);
        Rigidbody2D body = drop.GetComponent<Rigidbody2D>();
        Assert.False(body.isKinematic);
        Assert.False(drop.GetComponent<CircleCollider2D>().isTrigger);
        Assert.Equal("Untagged", drop.tag);
    }

    [Fact]
    public void AimTurnsAboutZTowardTheOrigin()
    {
        GameObject aim = new GameObject("Aim");
        aim.transform.position = new Vector3(3f, 0f, 0f);
        aim.AddComponent<RotateAroundPlayer>();

        // From (3, 0) the origin lies along -x, so the aim's up must become (-1, 0) with the turn
        // only about z.
        Scene.Run(2);
        Assert.Equal(0f, aim.transform.rotation.x);
        Assert.Equal(0f, aim.transform.rotation.y);
        Assert.Equal(-1f, aim.transform.up.x, 3);
        Assert.Equal(0f, aim.transform.up.y, 3);
    }

    [Fact]
    public void FollowerSettlesOnItsTarget()
    {
        Transform target = new GameObject("Target").transform;
        target.position = new Vector3(2f, 1f, 0f);
        SpringyFollow follower = new GameObject("Follower").AddComponent<SpringyFollow>();
        follower.targetTransform = target;

        Scene.Run(1);
        // After one frame the follower is still short of x = 2. After 101 frames it must sit on
        // (2, 1) to three places.
        Assert.NotEqual(2f, follower.transform.position.x, 2);
        Scene.Run(100);
        Assert.Equal(2f, follower.transform.position.x, 3);
        Assert.Equal(1f, follower.transform.position.y, 3);
    }
}
