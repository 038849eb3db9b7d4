/*
 * Holds a fixed palette of potion colors, parsed from hex codes in Awake, and picks random colors
 * from it. Awake sets the static instance that other scripts read, so those callers need this
 * object to have woken first. GetRandomNearbyColor sorts the palette by DistanceToColor against a
 * reference color, keeps the closest eight and returns one of them at random, drawing debug rays
 * for the candidates.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PotionManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the PotionManager that woke last; other scripts reach the palette through
    /// this field.
    /// </summary>
    public static PotionManager instance;
    [Header("Potion Colors")]
    // Basic colors (no specific purpose)
    public Color black;
    public Color darkGray;
    public Color lightGray;
    public Color tan;
    public Color sand;

    // Red colors
    public Color burntRed;
    public Color brickRed;
    public Color redOrange;
    public Color peach;
    public Color darkRed;
    public Color red;

    // Orange colors
    public Color orange;
    public Color yellowOrange;

    // Yellow colors
    public Color yellow;
    public Color limeYellow;

    // Green colors
    public Color darkGreen;
    public Color mediumGreen;
    public Color green;

    // Teal colors
    public Color darkTeal;
    public Color mediumTeal;
    public Color teal;
    public Color cyan;
    public Color lightCyan;

    // Blue colors
    public Color blue;

    // Purple colors
    public Color darkPurple;
    public Color purple;
    public Color lilac;

    // Pink colors
    public Color purpleRed;
    public Color pink;

    [HideInInspector]
    public Color[] allColors;

    private void Awake()
    {
        instance = this;

        black = GetFromHex("#2e222f");
        darkGray = GetFromHex("#3e3546");
        lightGray = GetFromHex("#625565");
        tan = GetFromHex("#966c6c");
        sand = GetFromHex("#ab947a");
        burntRed = GetFromHex("#6e2727");
        brickRed = GetFromHex("#b33831");
        redOrange = GetFromHex("#ea4f36");
        peach = GetFromHex("#f57d4a");
        darkRed = GetFromHex("#ae2334");
        red = GetFromHex("#e83b3b");
        orange = GetFromHex("#fb6b1d");
        yellowOrange = GetFromHex("#f79617");
        yellow = GetFromHex("#f9c22b");
        limeYellow = GetFromHex("#d5e04b");
        darkGreen = GetFromHex("#165a4c");
        mediumGreen = GetFromHex("#239063");
        green = GetFromHex("#1ebc73");
        darkTeal = GetFromHex("#0b5e65");
        mediumTeal = GetFromHex("#0b8a8f");
        teal = GetFromHex("#0eaf9b");
        cyan = GetFromHex("#30e1b9");
        lightCyan = GetFromHex("#8ff8e2");
        blue = GetFromHex("#4d9be6");
        darkPurple = GetFromHex("#6b3e75");
        purple = GetFromHex("#905ea9");
        lilac = GetFromHex("#a884f3");
        purpleRed = GetFromHex("#831c5d");
        pink = GetFromHex("#f04f78");

        // Built after the fields are parsed, so it holds the parsed values; Color is a struct, so
        // later changes to the fields do not change the array.
        allColors = new Color[]
        {
            black, darkGray, lightGray, tan, sand,
            burntRed, brickRed, redOrange, peach, darkRed, red,
            orange, yellowOrange,
            limeYellow,
            darkGreen, mediumGreen, green,
            darkTeal, mediumTeal, teal, cyan, lightCyan,
            blue,
            darkPurple, purple, lilac,
            purpleRed, pink
        };
    }

    /// <summary>
    /// The white initial value only satisfies definite assignment, because the out argument is
    /// always written by TryParseHtmlString.
    /// </summary>
    private Color GetFromHex(string hex)
    {
        Color color = Color.white;
        ColorUtility.TryParseHtmlString(hex, out color);
        return color;
    }

    public Color GetRandomColor()
    {
        // Random.Range with int arguments excludes the upper bound, so any index from 0 to
        // Length-1 can be picked.
        return allColors[Random.Range(0, allColors.Length)];
    }

    public Color GetRandomNearbyColor(Color refColor)
    {
        // Caps the candidate set; with the 28 palette colors, the eight nearest to refColor form
        // the pool.
        int poolSize = 8;

        List<Color> sortedColors = allColors.OrderBy(c => c.DistanceToColor(refColor)).Take(poolSize).ToList();
        // In the Scene view, a downward ray shows the reference color and upward rays 0.1 apart
        // show each candidate, each lasting four seconds.
        Debug.DrawRay(new Vector3(1, 0, 0), Vector3.down * 10, refColor, 4);


        int j = 0;
        foreach (Color c in sortedColors)
        {
            Debug.DrawRay(new Vector3(1 + j * 0.1f, 0, 0), Vector3.up * 10, c, 4);
            j++;
        }

        // Every pool member is equally likely, not only the closest one.
        return sortedColors[Random.Range(0, sortedColors.Count)];
    }
}
