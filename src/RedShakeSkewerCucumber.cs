/*
 * Configures a large order that uses both lists: a ShakeRed ingredient and a cooked CucumberChop,
 * each after an empty entry, with a 55-second wait and sprite 78.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedShakeSkewerCucumber : Order
{
    public RedShakeSkewerCucumber() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeRed");
        cooked.Add("CucumberChop");
        waitTime = 55f;
        orderSpriteIndex = 78;
        orderSize = OrderSize.large;
    }
}
