/*
 * Tests the flask mixer, the colour palette and the potion throws. Each test gets a fresh setup,
 * because the constructor resets the engine before it builds anything. The setup has an inactive
 * potion prefab, which the mixer hands back and the thrower copies, and a palette whose colours
 * the nearby-colour checks read. It also has a throw point and an anchor whose turn sets the throw
 * direction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The flask, the palette and the throw, on a scene with a PotionManager and a potion prefab.
/// </summary>
public class FlaskTests
{
    private readonly GameObject prefab;
    private readonly AlchemyMixing mixer;
    private readonly PotionManager palette;
    private readonly PotionThrowing thrower;
    private readonly Transform throwFrom;

    public FlaskTests()
    {
        Engine.Reset();
        palette = new GameObject("Palette").AddComponent<PotionManager>();
        prefab = new GameObject("Potion");
        prefab.SetActive(false);
        // 2.5 is the value GetOldTimer is expected to read back from this prefab.
        prefab.AddComponent<Potion>().timeUntilUnstable = 2.5f;
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<CircleCollider2D>();
        prefab.AddComponent<CloneSpy>();
        mixer = new GameObject("Flask").AddComponent<AlchemyMixing>();
        mixer.masterPotion = prefab;

        // The anchor is turned a quarter about z, so its up points along -x.
        throwFrom = new GameObject("Throw Point").transform;
        throwFrom.position = new Vector3(1f, 2f, 0f);
        Transform anchor = new GameObject("Anchor").transform;
        // 0.7071068 is both sin 45° and cos 45°, which is half of a 90° turn, placed in the z and
        // w slots.
        anchor.rotation = new Quaternion(0f, 0f, 0.7071068f, 0.7071068f);
        thrower = new GameObject("Thrower").AddComponent<PotionThrowing>();
        thrower.SetThrowing(throwFrom, anchor);
        Engine.Step();
    }

    private Color[] NearRed()
    {
        return new[] { palette.red, palette.redOrange, palette.brickRed, palette.orange, palette.darkRed, palette.pink, palette.peach, palette.yellowOrange };
    }

    [Fact]
    public void FlaskKeepsThePoursAndGivesThePotion()
    {
        mixer.AddColor(2);
        mixer.AddColor(4);
        // poured is the list taken before FinishPotion. The later check that it still holds 2 and
        // 4 requires FinishPotion not to empty that same list in place.
        List<int> poured = mixer.ColorList;
        Assert.Equal(2, mixer.NumColorsAdded);
        Assert.Equal(new[] { 2, 4 }, poured);
        Assert.Same(prefab, mixer.GetCurrentPotion());

        Assert.Same(prefab, mixer.FinishPotion());
        Assert.Equal(0, mixer.NumColorsAdded);
        Assert.Equal(new[] { 2, 4 }, poured);

        mixer.AddColor(1);
        mixer.ResetPotion();
        Assert.Empty(mixer.ColorList);
    }

    [Fact]
    public void OldRecipesPickAPrefabForZeroToThreePours()
    {
        mixer.emptyflask = new GameObject("Empty");
        mixer.yellow = new GameObject("Yellow");
        mixer.greenred = new GameObject("GreenRed");
        mixer.redred = new GameObject("RedRed");

        Assert.Same(mixer.emptyflask, mixer.CurrentPotionOld(new List<int>()));
        Assert.Same(mixer.yellow, mixer.CurrentPotionOld(new List<int> { 3 }));
        Assert.Same(mixer.greenred, mixer.CurrentPotionOld(new List<int> { 2, 1 }));
        Assert.Same(mixer.redred, mixer.CurrentPotionOld(new List<int> { 4, 3, 1 }));
    }

    [Fact]
    public void OldRecipesThrowOnAnUnknownCode()
    {
        // Pins that a code with no recipe, either a lone 5 or the pair 1 then 0, ends in a
        // NullReferenceException.
        Assert.Throws<NullReferenceException>(() => mixer.CurrentPotionOld(new List<int> { 5 }));
        Assert.Throws<NullReferenceException>(() => mixer.CurrentPotionOld(new List<int> { 1, 0 }));
    }

    [Fact]
    public void OldTimerReadsThePotionAndLeavesTheFlask()
    {
        Assert.Equal(2.5f, mixer.GetOldTimer());
        mixer.AddColor(1);
        mixer.AddColor(3);

        Assert.Equal(2.5f, mixer.GetOldTimer());
        Assert.Equal(new[] { 1, 3 }, mixer.ColorList);
    }

    [Fact]
    public void PaletteIsParsedFromHexAndGivesNearbyColours()
    {
        // The channels are given as byte values over 255, which is the form the palette's hex
        // parsing yields.
        Assert.Equal(new Color(232 / 255f, 59 / 255f, 59 / 255f), palette.red);
        Assert.Equal(28, palette.allColors.Length);
        Assert.Contains(palette.GetRandomColor(), palette.allColors);
        // The nearby colour is random, so twenty draws are each checked against the eight colours
        // that NearRed allows.
        for (int i = 0; i < 20; i++)
        {
            Assert.Contains(palette.GetRandomNearbyColor(palette.red), NearRed());
        }
    }

    [Fact]
    public void ThrownPotionStartsAtTheThrowPointColouredFromTheMix()
    {
        mixer.AddColor(2);
        mixer.AddColor(2);

        GameObject potion = thrower.Throw(prefab, 100f, mixer);
        Assert.Equal(throwFrom.position, potion.transform.position);
        Assert.Equal(2, potion.GetComponent<Potion>().numIngredients);
        Assert.Contains(potion.GetComponent<SpriteRenderer>().color, NearRed());

        Engine.Step();
        Rigidbody2D body = potion.GetComponent<Rigidbody2D>();
        // With a mass of 1 and a 0.02 s step, a force of 100 along the anchor's up (-x) adds 100 ×
        // 0.02 = 2 to the left, while gravity adds -9.81 × 0.02 downward.
        Assert.Equal(-2f, body.velocity.x, 3);
        Assert.Equal(-9.81f * 0.02f, body.velocity.y, 3);
    }

    [Fact]
    public void PotionThrownToExplodeIsGoneAfterATenthOfASecond()
    {
        AudioManager audio = new GameObject("Audio").AddComponent<AudioManager>();
        audio.explosion = new AudioClip { name = "explosion" };
        mixer.AddColor(4);

        thrower.ThrowAndExplodeImmediately(prefab, 100f, mixer);
        // The method's clone is read through CloneSpy, whose Awake records it. The field is
        // static, so it is read right after this throw, before any other clone can wake.
        GameObject potion = CloneSpy.last;
        Scene.Run(4);
        // Compared with == because, as in Unity, a destroyed object equals null through the
        // overloaded operator while the variable still holds it. Four frames leave the potion
        // alive and three more remove it.
        Assert.True(potion != null);
        string printed = Scene.Printed(() => Scene.Run(3));
        Assert.True(potion == null);
        Assert.Contains("explosion", printed);
    }

    /// <summary>
    /// Keeps the last clone of the prefab; the prefab itself is inactive and gets no Awake.
    /// </summary>
    private class CloneSpy : MonoBehaviour
    {
        public static GameObject last;

        void Awake()
        {
            last = gameObject;
        }
    }
}
