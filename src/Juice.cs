/*
 * Small order for one raw "Juice", next to the empty first entries of both lists; wait time 22,
 * order sprite 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class Juice : Order
{
    public Juice() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("Juice");
        waitTime = 22f;
        orderSpriteIndex = 2;
        orderSize = OrderSize.small;
    }
}
