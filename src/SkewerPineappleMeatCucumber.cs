/*
 * Configures a large food-type order whose cooked list holds PineappleChop, CucumberChop and
 * MeatChop, in that order, after an empty entry, with a 50-second wait and sprite 52.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkewerPineappleMeatCucumber : Order
{
    public SkewerPineappleMeatCucumber()
    {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("PineappleChop");
        cooked.Add("CucumberChop");
        cooked.Add("MeatChop");
        orderType = "food";
        waitTime = 50f;
        orderSpriteIndex = 52;
        orderSize = OrderSize.large;
    }
}
