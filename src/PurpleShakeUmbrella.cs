/*
 * Configures a small order for one ShakePurpleumbrella ingredient after an empty entry, with a
 * 28-second wait and sprite 39.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurpleShakeUmbrella : Order
{
    public PurpleShakeUmbrella() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakePurpleumbrella");
        waitTime = 28f;
        orderSpriteIndex = 39;
        orderSize = OrderSize.small;
    }
}
