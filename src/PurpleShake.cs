/*
 * Configures a small order for one ShakePurple ingredient after an empty entry, with a 28-second
 * wait and sprite 31.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurpleShake : Order
{
    public PurpleShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakePurple");
        waitTime = 28f;
        orderSpriteIndex = 31;
        orderSize = OrderSize.small;
    }
}
