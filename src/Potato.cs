/*
 * Configures a small order for one cooked Potato after an empty entry, with a 30-second wait and
 * sprite 11.
 */
using System.Collections.Generic;
using UnityEngine;

public class Potato : Order
{
    public Potato() {
        ingredients = new List<string>();
        cooked = new List<string>();
        cooked.Add(string.Empty);
        ingredients.Add(string.Empty);
        cooked.Add("Potato");
        waitTime = 30f;
        orderSpriteIndex = 11;
        orderSize = OrderSize.small;
    }
}
