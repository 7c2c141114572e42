/*
 * Small order for one raw "ShakeBlue", next to the empty first entries of both lists; wait time
 * 28, order sprite 35.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlueShake : Order
{
    public BlueShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeBlue");
        waitTime = 28f;
        orderSpriteIndex = 35;
        orderSize = OrderSize.small;
    }
}
