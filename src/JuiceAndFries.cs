/*
 * Medium order for a raw "Juice" and a cooked "Fries", next to the empty first list entries; wait
 * time 48, sprite 14.
 */
using System.Collections.Generic;
using UnityEngine;

public class JuiceAndFries : Order
{
    public JuiceAndFries() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("Juice");
        cooked.Add("Fries");
        waitTime = 48f;
        orderSpriteIndex = 14;
        orderSize = OrderSize.medium;
    }
}
