/*
 * Small order for one raw "ShakeGreencream", next to the empty first list entries; wait time 25,
 * order sprite 62.
 */
using System.Collections.Generic;
using UnityEngine;

public class GreenShakeCream : Order
{
    public GreenShakeCream() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeGreencream");
        waitTime = 25f;
        orderSpriteIndex = 62;
        orderSize = OrderSize.small;
    }
}
