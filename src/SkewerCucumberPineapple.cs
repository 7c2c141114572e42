/*
 * Configures a medium food-type order whose cooked list holds CucumberChop then PineappleChop
 * after an empty entry, with a 42-second wait and sprite 55.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkewerCucumberPineapple : Order
{
    public SkewerCucumberPineapple()
    {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("CucumberChop");
        cooked.Add("PineappleChop");
        orderType = "food";
        waitTime = 42f;
        orderSpriteIndex = 55;
        orderSize = OrderSize.medium;
    }
}
