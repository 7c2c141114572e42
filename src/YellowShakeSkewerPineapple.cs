/*
 * Configures a large order that uses both lists: a ShakeYellow ingredient and a cooked
 * PineappleChop, each after an empty entry, with a 55-second wait and sprite 80.
 */
using System.Collections.Generic;
using UnityEngine;

public class YellowShakeSkewerPineapple : Order
{
    public YellowShakeSkewerPineapple() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeYellow");
        cooked.Add("PineappleChop");
        waitTime = 55f;
        orderSpriteIndex = 80;
        orderSize = OrderSize.large;
    }
}
