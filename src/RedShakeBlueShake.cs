/*
 * Configures a medium order for ShakeRed then ShakeBlue ingredients after an empty entry, with
 * nothing cooked, a 46-second wait and sprite 60.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedShakeBlueShake : Order
{
    public RedShakeBlueShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeRed");
        ingredients.Add("ShakeBlue");
        waitTime = 46f;
        orderSpriteIndex = 60;
        orderSize = OrderSize.medium;
    }
}
