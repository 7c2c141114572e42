/*
 * Small order for one raw "ShakeOrange", next to the empty first entries of both lists; wait time
 * 26, order sprite 32.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrangeShake : Order
{
    public OrangeShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeOrange");
        waitTime = 26f;
        orderSpriteIndex = 32;
        orderSize = OrderSize.small;
    }
}
