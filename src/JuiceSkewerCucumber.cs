/*
 * Large order for a raw "Juice" plus a cooked "CucumberChop", which a skewer of cooked pieces can
 * supply; wait 55, sprite 19.
 */
using System.Collections.Generic;
using UnityEngine;

public class JuiceSkewerCucumber : Order
{
    public JuiceSkewerCucumber() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("Juice");
        cooked.Add("CucumberChop");
        waitTime = 55f;
        orderSpriteIndex = 19;
        orderSize = OrderSize.large;
    }
}
