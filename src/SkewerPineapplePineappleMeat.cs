/*
 * Configures a large food-type order whose cooked list holds PineappleChop twice and then MeatChop
 * after an empty entry, with a 50-second wait and sprite 17.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkewerPineapplePineappleMeat : Order
{
    public SkewerPineapplePineappleMeat()
    {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("PineappleChop");
        cooked.Add("PineappleChop");
        cooked.Add("MeatChop");
        orderType = "food";
        waitTime = 50f;
        orderSpriteIndex = 17;
        orderSize = OrderSize.large;
    }
}
