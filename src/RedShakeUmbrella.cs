/*
 * Configures a small order for one ShakeRedumbrella ingredient after an empty entry, with a
 * 23-second wait and sprite 61.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedShakeUmbrella : Order
{
    public RedShakeUmbrella() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeRedumbrella");
        waitTime = 23f;
        orderSpriteIndex = 61;
        orderSize = OrderSize.small;
    }
}
