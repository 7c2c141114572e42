/*
 * Configures a medium food-type order for one cooked PineappleChop after an empty entry, with a
 * 40-second wait and sprite 26.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkewerPineapple : Order
{
    public SkewerPineapple()
    {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("PineappleChop");
        orderType = "food";
        waitTime = 40f;
        orderSpriteIndex = 26;
        orderSize = OrderSize.medium;
    }
}
