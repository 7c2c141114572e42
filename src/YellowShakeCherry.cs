/*
 * Configures a small order for one ShakeYellowcherry ingredient after an empty entry, with a
 * 32-second wait and sprite 38.
 */
using System.Collections.Generic;
using UnityEngine;

public class YellowShakeCherry : Order
{
    public YellowShakeCherry() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeYellowcherry");
        waitTime = 32f;
        orderSpriteIndex = 38;
        orderSize = OrderSize.small;
    }
}
