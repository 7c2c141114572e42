/*
 * Small order for one raw "ShakeOrangeumbrella", next to the empty first list entries; wait time
 * 28, order sprite 41.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrangeShakeUmbrella : Order
{
    public OrangeShakeUmbrella() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeOrangeumbrella");
        waitTime = 28f;
        orderSpriteIndex = 41;
        orderSize = OrderSize.small;
    }
}
