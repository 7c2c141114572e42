/*
 * Configures a small order for one ShakeYellowcream ingredient after an empty entry, with a
 * 25-second wait and sprite 68.
 */
using System.Collections.Generic;
using UnityEngine;

public class YellowShakeFoam : Order
{
    public YellowShakeFoam() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeYellowcream");
        waitTime = 25f;
        orderSpriteIndex = 68;
        orderSize = OrderSize.small;
    }
}
