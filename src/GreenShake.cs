/*
 * Small order for one raw "ShakeGreen", next to the empty first entries of both lists; wait time
 * 26, order sprite 34.
 */
using System.Collections.Generic;
using UnityEngine;

public class GreenShake : Order
{
    public GreenShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeGreen");
        waitTime = 26f;
        orderSpriteIndex = 34;
        orderSize = OrderSize.small;
    }
}
