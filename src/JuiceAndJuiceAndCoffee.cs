/*
 * Large order for two raw "Juice" and one raw "Coffee", next to the empty first list entries; wait
 * time 55, order sprite 8.
 */
using System.Collections.Generic;
using UnityEngine;

public class JuiceAndJuiceAndCoffee : Order
{
    public JuiceAndJuiceAndCoffee() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("Juice");
        ingredients.Add("Juice");
        ingredients.Add("Coffee");
        waitTime = 55f;
        orderSpriteIndex = 8;
        orderSize = OrderSize.large;
    }
}
