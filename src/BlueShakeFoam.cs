/*
 * Small order for one raw "ShakeBluecream", next to the empty first list entries; wait time 25,
 * order sprite 42.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlueShakeFoam : Order
{
    public BlueShakeFoam() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeBluecream");
        waitTime = 25f;
        orderSpriteIndex = 42;
        orderSize = OrderSize.small;
    }
}
