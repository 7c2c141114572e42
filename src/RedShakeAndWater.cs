/*
 * Configures a medium order needing ShakeRed and Juice ingredients after an empty entry, with
 * nothing cooked, a 45-second wait and sprite 57.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedShakeAndWater : Order
{
    public RedShakeAndWater() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeRed");
        ingredients.Add("Juice");
        waitTime = 45f;
        orderSpriteIndex = 57;
        orderSize = OrderSize.medium;
    }
}
