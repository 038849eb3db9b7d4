/*
 * Each component is added with AddComponent, which runs its Awake at once unless its object is
 * inactive. The public fields Main sets afterwards are therefore in place by the time the first
 * Engine.Step runs Start. Main links the scripts to each other through those fields, steps one
 * frame, pours and throws, then steps 150 frames of 0.02 s. The engine's equality makes destroyed
 * objects compare equal to null, and the frame loop and the last lines use that to notice the
 * potion and the residue going.
 */
using System;
using UnityEngine;

/// <summary>
/// The host's part: builds the arena in code as a scene file would, pours the colour codes given on
/// the command line (1 green, 2 red, 3 yellow, 4 blue) into the flask, throws the potion and runs
/// three seconds of frames, printing what the scripts computed.
/// </summary>
public static class Program
{
    /// <summary>
    /// The players and the residue are built here, so each has a Rigidbody2D and a CircleCollider2D
    /// of the given radius at z = 0.
    /// </summary>
    private static GameObject Body(string name, float x, float y, float radius)
    {
        GameObject body = new GameObject(name);
        body.transform.position = new Vector3(x, y, 0f);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<CircleCollider2D>().radius = radius;
        return body;
    }

    private static PlayerController Player(string name, float x, float y)
    {
        GameObject player = Body(name, x, y, 0.5f);
        player.tag = "Player";
        return player.AddComponent<PlayerController>();
    }

    public static void Main(string[] args)
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();

        GameObject sound = new GameObject("Audio");
        AudioManager audio = sound.AddComponent<AudioManager>();
        // AudioManager's Awake has already run by now, so these fields are filled in only after it
        // and can be relied on from Start.
        audio.musicSource = sound.AddComponent<AudioSource>();
        audio.menuMusic = new AudioClip { name = "menu music" };
        audio.gameMusic = new AudioClip { name = "battle music" };
        audio.explosion = new AudioClip { name = "explosion" };
        new GameObject("Palette").AddComponent<PotionManager>();

        GameManager game = new GameObject("Game").AddComponent<GameManager>();
        game.Player1 = Player("Player 1", -3f, 1f);
        game.Player2 = Player("Player 2", 3f, 1f);

        GameObject liquid = new GameObject("Liquid");
        BezierRenderer bezierRenderer = liquid.AddComponent<BezierRenderer>();
        bezierRenderer.lineRenderer = liquid.AddComponent<LineRenderer>();
        BezierLiquid surface = liquid.AddComponent<BezierLiquid>();
        surface.originOffset = new Vector3(-2f, -3f, 0f);
        surface.bezierRenderer = bezierRenderer;
        GameObject liquidBody = new GameObject("Liquid Body");
        liquidBody.AddComponent<MeshFilter>();
        surface.liquidMesh = liquidBody.AddComponent<LiquidMeshGenerator>();
        surface.liquidMesh.bottom = -6f;

        GameObject blackHole = new GameObject("Black Hole");
        blackHole.transform.position = new Vector3(0f, 2f, 0f);
        blackHole.AddComponent<BlackHole>().SetAttractionForce(1.5f);

        GameObject prefab = new GameObject("Potion");
        // The prefab is made inactive before its components are added, so Send skips their Awake
        // and the frame loop skips the object. Only the clones made by Instantiate, which start
        // active, ever run.
        prefab.SetActive(false);
        prefab.AddComponent<Potion>().timeUntilUnstable = 3f;
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<CircleCollider2D>().radius = 0.2f;
        prefab.AddComponent<DestroyOnStageLeave>();
        AlchemyMixing flask = new GameObject("Flask").AddComponent<AlchemyMixing>();
        flask.masterPotion = prefab;

        GameObject aim = new GameObject("Aim");
        aim.transform.position = new Vector3(-3f, 1f, 0f);
        aim.AddComponent<RotateAroundPlayer>().cam = camera.GetComponent<Camera>();
        GameObject throwPoint = new GameObject("Throw Point");
        throwPoint.transform.position = new Vector3(-3f, 1.5f, 0f);
        PotionThrowing thrower = game.Player1.gameObject.AddComponent<PotionThrowing>();
        thrower.SetThrowing(throwPoint.transform, aim.transform);

        GameObject follower = new GameObject("Follower");
        follower.AddComponent<SpringyFollow>().targetTransform = game.Player2.transform;

        GameObject floor = new GameObject("Floor");
        floor.layer = 3;
        floor.transform.position = new Vector3(6f, -2f, 0f);
        floor.AddComponent<CircleCollider2D>().radius = 1f;
        // The residue starts at (6, 0), 2 above the floor's centre. With radii 0.2 and 1, it has
        // 0.8 to fall before the two colliders meet.
        GameObject residue = Body("Residue", 6f, 0f, 0.2f);
        residue.AddComponent<ResidueLogic>().decayTime = 2f;

        // The first frame runs every Start: the flask gets its list and the aim turns.
        Engine.Step();
        foreach (string code in args)
        {
            // int.Parse throws on anything that is not a whole number, so a bad argument ends the
            // run before the throw. Any other number reaches AddColor as it is.
            flask.AddColor(int.Parse(code));
        }
        Console.WriteLine("Poured: " + string.Join(", ", flask.ColorList));
        audio.PlayBattleMusic();
        GameObject potion = thrower.Throw(flask.GetCurrentPotion(), 400f, flask);
        flask.FinishPotion();
        Console.WriteLine("Potion colour: " + potion.GetComponent<SpriteRenderer>().color);

        bool potionGone = false;
        bool residueStuck = false;
        // The first Step already moved time to 0.02, so frame 1 prints t=0.04 and frame 150 prints
        // t=3.02.
        for (int frame = 1; frame <= 150; frame++)
        {
            Engine.Step();
            string now = "t=" + Time.time.ToString("F2");
            // potionGone is tested first, so the message prints once. A destroyed potion compares
            // equal to null even though the variable still holds it.
            if (!potionGone && potion == null)
            {
                potionGone = true;
                Console.WriteLine(now + " the potion left the stage");
            }
            if (!residueStuck && residue.tag == "Residue")
            {
                residueStuck = true;
                Console.WriteLine(now + " residue stuck to the floor at " + residue.transform.position);
            }
            // This prints every 25th frame, six times in all, at t=0.52, 1.02 and so on up to
            // 3.02. After the potion is gone, "gone" is printed instead of its position.
            if (frame % 25 == 0)
            {
                Console.WriteLine(now + " potion " + (potionGone ? "gone" : potion.transform.position.ToString())
                    + ", liquid anchor 2 height " + bezierRenderer.ControlPoints[6].y.ToString("F2")
                    + ", players " + game.Player1.transform.position + " " + game.Player2.transform.position);
            }
        }
        Console.WriteLine("Follower at " + follower.transform.position + ", following Player 2 at " + game.Player2.transform.position);
        // This is true once the residue has been destroyed, through the same null comparison as
        // the potion.
        Console.WriteLine("Residue " + (residue == null ? "decayed" : "still there"));
        Console.WriteLine("Aim rotation " + aim.transform.rotation + ", pointing " + aim.transform.up);
    }
}
