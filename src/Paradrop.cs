/*
 * Paradrop order with no items beyond the empty placeholders, so it cannot be served by hand; wait
 * 35, sprites 44 and 45, luggage chance 0.6.
 */
using System.Collections.Generic;
using UnityEngine;

public class Paradrop : Order
{
    public Paradrop() {
        orderType = "paradrop";
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        waitTime = 35f;
        orderSpriteIndex = 44;
        orderSpriteIndexWithLuggage = 45;
        luggageProbability = 0.6f;
    }
}
