/*
 * Large order for a raw "Coffee" plus a cooked "PineappleChop", which a skewer of cooked pieces
 * can supply; wait 55, sprite 20.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoffeeSkewerPineapple : Order
{
    public CoffeeSkewerPineapple() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("Coffee");
        cooked.Add("PineappleChop");
        waitTime = 55f;
        orderSpriteIndex = 20;
        orderSize = OrderSize.large;
    }
}
