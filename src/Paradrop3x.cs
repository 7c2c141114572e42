/*
 * Configures a paradrop order with a 35-second wait, sprite indices 44 and 45 (with luggage),
 * chained amount 2 and luggage probability 0.6.
 */
using System.Collections.Generic;
using UnityEngine;

public class Paradrop3x : Order
{
    public Paradrop3x() {
        orderType = "paradrop";
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        waitTime = 35f;
        orderSpriteIndex = 44;
        orderSpriteIndexWithLuggage = 45;
        chainedAmount = 2;
        luggageProbability = 0.6f;
    }
}
