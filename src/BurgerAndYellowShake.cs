/*
 * Medium order for a raw "ShakeYellow" and a cooked "Burger", next to the empty first list
 * entries; wait time 50, sprite 71.
 */
using System.Collections.Generic;
using UnityEngine;

public class BurgerAndYellowShake : Order
{
    public BurgerAndYellowShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeYellow");
        cooked.Add("Burger");
        waitTime = 50f;
        orderSpriteIndex = 71;
        orderSize = OrderSize.medium;
    }
}
