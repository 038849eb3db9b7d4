/*
 * Initialize tints the sprite and stores the ingredient count; UnstableExplode plays the explosion
 * clip, then destroys the object.
 */
using UnityEngine;

public class Potion : MonoBehaviour
{
    public float timeUntilUnstable;
    public int numIngredients;

    public void Initialize(Color color, int numIngredients)
    {
        GetComponent<SpriteRenderer>().color = color;
        this.numIngredients = numIngredients;
    }

    public void UnstableExplode()
    {
        AudioManager.instance.PlayClip(AudioManager.instance.explosion);
        Destroy(gameObject);
    }
}
