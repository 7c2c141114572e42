/*
 * Configures a small order for one ShakeRed ingredient after an empty entry, with a 26-second wait
 * and sprite 30.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedShake : Order
{
    public RedShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeRed");
        waitTime = 26f;
        orderSpriteIndex = 30;
        orderSize = OrderSize.small;
    }
}
