/*
 * Small order for one raw "IceCream", next to the empty first entries of both lists; wait time 25,
 * order sprite 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceCream : Order
{
    public IceCream() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("IceCream");
        waitTime = 25f;
        orderSpriteIndex = 1;
        orderSize = OrderSize.small;
    }
}
