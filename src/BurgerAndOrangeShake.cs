/*
 * Medium order for a raw "ShakeOrange" and a cooked "Burger", next to the empty first list
 * entries; wait time 50, sprite 73.
 */
using System.Collections.Generic;
using UnityEngine;

public class BurgerAndOrangeShake : Order
{
    public BurgerAndOrangeShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeOrange");
        cooked.Add("Burger");
        waitTime = 50f;
        orderSpriteIndex = 73;
        orderSize = OrderSize.medium;
    }
}
