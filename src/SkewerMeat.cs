/*
 * Configures a medium food-type order for one cooked MeatChop after an empty entry, with a
 * 38-second wait and sprite 24.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkewerMeat : Order
{
    public SkewerMeat()
    {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("MeatChop");
        orderType = "food";
        waitTime = 38f;
        orderSpriteIndex = 24;
        orderSize = OrderSize.medium;
    }
}
