/*
 * Configures a medium food-type order for one cooked CucumberChop after an empty entry, with a
 * 40-second wait and sprite 21.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkewerCucumber : Order
{
    public SkewerCucumber()
    {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("CucumberChop");
        orderType = "food";
        waitTime = 40f;
        orderSpriteIndex = 21;
        orderSize = OrderSize.medium;
    }
}
