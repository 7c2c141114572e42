/*
 * Configures a medium food-type order whose cooked list holds MeatChop then PineappleChop after an
 * empty entry, with a 42-second wait and sprite 54.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkewerMeatPineapple : Order
{
    public SkewerMeatPineapple()
    {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("MeatChop");
        cooked.Add("PineappleChop");
        orderType = "food";
        waitTime = 42f;
        orderSpriteIndex = 54;
        orderSize = OrderSize.medium;
    }
}
