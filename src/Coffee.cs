/*
 * Small order for one raw "Coffee", next to the empty first entries of both lists; wait time 25,
 * order sprite 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class Coffee : Order
{
    public Coffee() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("Coffee");
        waitTime = 25f;
        orderSpriteIndex = 0;
        orderSize = OrderSize.small;
    }
}
