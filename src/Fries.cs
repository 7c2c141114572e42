/*
 * Small order for one cooked "Fries", so the served item must be marked cooked; wait time 34,
 * order sprite 10.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fries : Order
{
    public Fries() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("Fries");
        waitTime = 34f;
        orderSpriteIndex = 10;
        orderSize = OrderSize.small;
    }
}
