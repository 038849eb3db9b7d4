/*
 * Spawns a potion at the throw point with the anchor's rotation, pushes it along its local up axis
 * and colors it from the mixer's ingredient list. SetThrowing must be called first, since both
 * throw methods read the stored transforms. Ingredient indices become PotionManager palette
 * colors, which are averaged and then swapped for a random nearby palette color before the potion
 * is initialized. ThrowAndExplodeImmediately also starts a short coroutine that explodes the
 * potion unless it is already gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PotionThrowing : MonoBehaviour
{
    private Transform throwFrom;
    private Transform anchor;

    /// <summary>
    /// Keeps references, not copies, so moving these transforms moves the spawn point and facing of
    /// later throws.
    /// </summary>
    public void SetThrowing(Transform throwFrom, Transform anchor)
    {
        this.throwFrom = throwFrom;
        this.anchor = anchor;
    }

    public GameObject Throw(GameObject potion, float throwForce, AlchemyMixing mixer)
    {
        Debug.Log($"Throwing potion: {potion}, throw transform: {throwFrom}, anchor transform: {anchor}");
        GameObject thrownPotion = Instantiate(potion, throwFrom.position, anchor.rotation);

        Potion potionScript = thrownPotion.GetComponent<Potion>();
        InitializePotionScript(potionScript, mixer.ColorList);

        Rigidbody2D rigidBody = thrownPotion.GetComponent<Rigidbody2D>();
        // AddForce uses the default force mode, so throwForce acts as a force applied over one
        // physics step.
        rigidBody.AddForce(thrownPotion.transform.up * throwForce);

        return thrownPotion;
    }

    public void ThrowAndExplodeImmediately(GameObject potion, float throwForce, AlchemyMixing mixer)
    {
        Debug.Log("Throw and explode immediately!");
        GameObject thrownPotion = Instantiate(potion, throwFrom.position, anchor.rotation);

        Rigidbody2D rigidBody = thrownPotion.GetComponent<Rigidbody2D>();
        rigidBody.AddForce(thrownPotion.transform.up * throwForce);

        Potion potionScript = thrownPotion.GetComponent<Potion>();
        InitializePotionScript(potionScript, mixer.ColorList);
        // The coroutine runs on this component, so it stops if this object is disabled or
        // destroyed before the delay ends.
        StartCoroutine(DelayedExplode(0.1f, potionScript));
    }

    private void InitializePotionScript(Potion potionScript, List<int> colorIndexList)
    {
        List<Color> ingredientColors = new List<Color>();
        foreach (var indexPlusOne in colorIndexList)
        {
            // the index number retrieved from running AlchemyMixing.IdentifyBoardComponents
            // is ingredient index + 1 for some reason
            var index = indexPlusOne - 1;

            // For example, raw 2 becomes 1, which is Red; raw 0 becomes -1, falls to default and
            // adds no color.
            switch (index)
            {
                case (int)IngredientColor.Red :
                    ingredientColors.Add(PotionManager.instance.red);
                    break;
                case (int)IngredientColor.Green:
                    ingredientColors.Add(PotionManager.instance.green);
                    break;
                case (int)IngredientColor.Blue:
                    ingredientColors.Add(PotionManager.instance.blue);
                    break;
                case (int)IngredientColor.Yellow:
                    ingredientColors.Add(PotionManager.instance.yellow);
                    break;
                default:
                    break;
            }
        }

        Color avgColor = new Color(0, 0, 0);
        foreach(var color in ingredientColors)
        {
            avgColor += color;
        }
        // With no recognised ingredients the average stays black. Two ingredients of red and blue
        // average to their midpoint.
        if (ingredientColors.Count > 0)
        {
            avgColor /= ingredientColors.Count;
        }

        Debug.Log($"colorIndexList length: {colorIndexList.Count}, average color: {avgColor.r}, {avgColor.g}, {avgColor.b}");

        // The count passed on is the whole list length, including indices that matched no color.
        potionScript.Initialize(PotionManager.instance.GetRandomNearbyColor(avgColor), colorIndexList.Count);
    }

    IEnumerator DelayedExplode(float delay, Potion potion)
    {
        yield return new WaitForSeconds(delay);
        // Destroyed Unity objects compare equal to null, so a potion gone during the delay is
        // skipped.
        if (potion != null)
        {
            potion.UnstableExplode();
        }
    }
}
