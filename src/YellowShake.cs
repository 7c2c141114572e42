/*
 * Configures a small order for one ShakeYellow ingredient after an empty entry, with a 26-second
 * wait and sprite 56.
 */
using System.Collections.Generic;
using UnityEngine;

public class YellowShake : Order
{
    public YellowShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeYellow");
        waitTime = 26f;
        orderSpriteIndex = 56;
        orderSize = OrderSize.small;
    }
}
