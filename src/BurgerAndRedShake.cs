/*
 * Medium order for a raw "ShakeRed" and a cooked "Burger", next to the empty first list entries;
 * wait time 50, sprite 69.
 */
using System.Collections.Generic;
using UnityEngine;

public class BurgerAndRedShake : Order
{
    public BurgerAndRedShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeRed");
        cooked.Add("Burger");
        waitTime = 50f;
        orderSpriteIndex = 69;
        orderSize = OrderSize.medium;
    }
}
