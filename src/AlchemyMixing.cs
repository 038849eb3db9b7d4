using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records the colour codes poured into the flask, in pour order, and maps them to a potion prefab.
/// </summary>
public class AlchemyMixing : MonoBehaviour
{
    private List<int> colorOrder;

    [Header("Master Prefab")]
    public GameObject masterPotion;

    [Header("Single Colors")]
    public GameObject green;
    public GameObject red;
    public GameObject yellow;
    public GameObject blue;
    public GameObject emptyflask;

    [Header("Double Colors")]
    public GameObject greengreen;
    public GameObject greenred;
    public GameObject greenyellow;
    public GameObject greenblue;
    public GameObject redgreen;
    public GameObject redred;
    public GameObject redyellow;
    public GameObject redblue;
    public GameObject yellowgreen;
    public GameObject yellowred;
    public GameObject yellowyellow;
    public GameObject yellowblue;
    public GameObject bluegreen;
    public GameObject bluered;
    public GameObject blueyellow;
    public GameObject blueblue;
    public int NumColorsAdded
    {
        get
        {
            // Null until Start runs, so callers earlier in the frame get zero rather than an
            // exception.
            if (colorOrder == null)
            {
                return 0;
            }
            return colorOrder.Count;
        }
    }
    /// <summary>
    /// Returns the live list, not a copy; callers that modify it change the flask contents.
    /// </summary>
    public List<int> ColorList
    {
        get { return colorOrder; }
    }
    private void Start()
    {
        colorOrder = new List<int>();
    }
    public void AddColor(int color)
    {
        colorOrder.Add(color);
    }
    /// <summary>
    /// Every mix currently yields the master prefab regardless of the colours given.
    /// </summary>
    public GameObject CurrentPotion(List<int> colorOrder)
    {
        return masterPotion;
    }
    /// <summary>
    /// Colour codes are 1 to 4, matched against the Green, Red, Yellow, Blue fields in that order.
    /// Only the first two pours decide the result when there are one or two.
    /// </summary>
    public GameObject CurrentPotionOld(List<int> colorOrder)
    {
        int[] colorArr = colorOrder.ToArray();
        int count = colorArr.Length;
        if (count == 0)
        {
            return emptyflask;
        }
        // Any three-colour mix gives the same prefab before the first colour is looked at.
        if (count == 3) // Returns the 4-color molecules
        {
            return redred;
        }
        if (colorArr[0] == 1)
        {
            if (count == 1) // Returns the molecule Green
            {
                return green;
            }
            if (colorArr[1] == 1) // Returns the molecule GreenGreen
            {
                return greengreen;
            }
            if (colorArr[1] == 2) // Returns the molecule GreenRed
            {
                return greenred;
            }
            if (colorArr[1] == 3) // Returns the molecule GreenYellow
            {
                return greenyellow;
            }
            if (colorArr[1] == 4) // Returns the molecule GreenBlue
            {
                return greenblue;
            }
            // A second colour outside 1 to 4 ends up here.
            throw new NullReferenceException();
        }
        if (colorArr[0] == 2)
        {
            if (count == 1) // Returns the molecule Red
            {
                return red;
            }
            // Reversed pairs share one prefab, so red then green gives the same result as green
            // then red.
            if (colorArr[1] == 1) // Returns the molecule RedGreen
            {
                return greenred;
            }
            if (colorArr[1] == 2) // Returns the molecule RedRed
            {
                return redred;
            }
            if (colorArr[1] == 3) // Returns the molecule RedYellow
            {
                return redyellow;
            }
            if (colorArr[1] == 4) // Returns the molecule RedBlue
            {
                return redblue;
            }
            throw new NullReferenceException();
        }
        if (colorArr[0] == 3)
        {
            if (count == 1) // Returns the molecule Yellow
            {
                return yellow;
            }
            if (colorArr[1] == 1) // Returns the molecule YellowGreen
            {
                return greenyellow;
            }
            if (colorArr[1] == 2) // Returns the molecule YellowRed
            {
                return redyellow;
            }
            if (colorArr[1] == 3) // Returns the molecule YellowYellow
            {
                return yellowyellow;
            }
            if (colorArr[1] == 4) // Returns the molecule YellowBlue
            {
                return yellowblue;
            }
            throw new NullReferenceException();
        }
        if (colorArr[0] == 4)
        {
            if (count == 1) // Returns the molecule Blue
            {
                return blue;
            }
            if (colorArr[1] == 1) // Returns the molecule BlueGreen
            {
                return greenblue;
            }
            if (colorArr[1] == 2) // Returns the molecule BlueRed
            {
                return redblue;
            }
            if (colorArr[1] == 3) // Returns the molecule BlueYellow
            {
                return yellowblue;
            }
            if (colorArr[1] == 4) // Returns the molecule BlueBlue
            {
                return blueblue;
            }
            throw new NullReferenceException();
        }
        // Reached when the first colour is outside 1 to 4.
        throw new NullReferenceException(); // You broke something
    }
    public GameObject GetCurrentPotion()
    {
        return CurrentPotion(colorOrder);
    }

    public float GetOldTimer() 
    {
        // A copy of the flask's colours, so the removal below leaves the flask as it was.
        List<int> colorsList = new List<int>(colorOrder);
        // Drops the last pour, giving the potion as it was before it; an empty flask stays empty.
        if (colorsList.Count > 0)
        {
            colorsList.RemoveAt(colorsList.Count-1);
        }
        // Throws if the prefab has no Potion component.
        return CurrentPotion(colorsList).GetComponent<Potion>().timeUntilUnstable;
    }

    /// <summary>
    /// Reads the potion before clearing, and swaps in a fresh list so a previously returned
    /// ColorList is not emptied.
    /// </summary>
    public GameObject FinishPotion()
    {
        GameObject finishedPotion = GetCurrentPotion();
        colorOrder = new List<int>();
        return finishedPotion;
    }
    public void ResetPotion()
    {
        colorOrder = new List<int>();
    }
}
