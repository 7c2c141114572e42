/*
 * Small order for one raw "ShakeGreenumbrella", next to the empty first list entries; wait time
 * 28, order sprite 40.
 */
using System.Collections.Generic;
using UnityEngine;

public class GreenShakeUmbrella : Order
{
    public GreenShakeUmbrella() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeGreenumbrella");
        waitTime = 28f;
        orderSpriteIndex = 40;
        orderSize = OrderSize.small;
    }
}
