/*
 * Configures an order needing a ShakePlain ingredient after an empty entry, with a 23-second wait
 * and sprite 30. No size is set here.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlainShake : Order
{
    public PlainShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakePlain");
        waitTime = 23f;
        orderSpriteIndex = 30;
    }
}
