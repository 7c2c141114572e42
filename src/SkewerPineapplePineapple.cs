/*
 * Configures a medium food-type order with PineappleChop listed twice in its cooked list after an
 * empty entry, a 42-second wait and sprite 28.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkewerPineapplePineapple : Order
{
    public SkewerPineapplePineapple()
    {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("PineappleChop");
        cooked.Add("PineappleChop");
        orderType = "food";
        waitTime = 42f;
        orderSpriteIndex = 28;
        orderSize = OrderSize.medium;
    }
}
