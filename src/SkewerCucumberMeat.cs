/*
 * Configures a medium food-type order whose cooked list holds CucumberChop then MeatChop after an
 * empty entry, with a 40-second wait and sprite 53.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkewerCucumberMeat : Order
{
    public SkewerCucumberMeat()
    {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("CucumberChop");
        cooked.Add("MeatChop");
        orderType = "food";
        waitTime = 40f;
        orderSpriteIndex = 53;
        orderSize = OrderSize.medium;
    }
}
