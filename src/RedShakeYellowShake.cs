/*
 * Configures a medium order for ShakeRed and ShakeYellow ingredients after an empty entry, with
 * nothing cooked, a 48-second wait and sprite 59.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedShakeYellowShake : Order
{
    public RedShakeYellowShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeRed");
        ingredients.Add("ShakeYellow");
        waitTime = 48f;
        orderSpriteIndex = 59;
        orderSize = OrderSize.medium;
    }
}
