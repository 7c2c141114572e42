/*
 * Configures a medium order with ShakeYellow listed twice in its ingredients after an empty entry,
 * with a 43-second wait and sprite 33.
 */
using System.Collections.Generic;
using UnityEngine;

public class YellowShakeYellowShake : Order
{
    public YellowShakeYellowShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeYellow");
        ingredients.Add("ShakeYellow");
        waitTime = 43f;
        orderSpriteIndex = 33;
        orderSize = OrderSize.medium;
    }
}
