/*
 * Medium order for a raw "Juice" and a cooked "Potato", next to the empty first list entries; wait
 * time 45, sprite 13.
 */
using System.Collections.Generic;
using UnityEngine;

public class JuiceAndPotato : Order
{
    public JuiceAndPotato() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("Juice");
        cooked.Add("Potato");
        waitTime = 45f;
        orderSpriteIndex = 13;
        orderSize = OrderSize.medium;
    }
}
