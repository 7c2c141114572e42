/*
 * Configures a medium order whose cooked list holds Potato then Fries after an empty entry, with a
 * 40-second wait and sprite 66.
 */
using System.Collections.Generic;
using UnityEngine;

public class PotatoAndFries : Order
{
    public PotatoAndFries() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("Potato");
        cooked.Add("Fries");
        waitTime = 40f;
        orderSpriteIndex = 66;
        orderSize = OrderSize.medium;
    }
}
