/*
 * Ingredient colors, numbered 0 to 3 in declared order, and left/right movement directions.
 */
using UnityEngine;

public enum IngredientColor
{
    Green,
    Red,
    Yellow,
    Blue
}

public enum MovingDirection
{
    Left,
    Right
}
