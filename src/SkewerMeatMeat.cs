/*
 * Configures a medium food-type order with MeatChop listed twice in its cooked list after an empty
 * entry, a 42-second wait and sprite 29.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkewerMeatMeat : Order
{
    public SkewerMeatMeat()
    {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("MeatChop");
        cooked.Add("MeatChop");
        orderType = "food";
        waitTime = 42f;
        orderSpriteIndex = 29;
        orderSize = OrderSize.medium;
    }
}
