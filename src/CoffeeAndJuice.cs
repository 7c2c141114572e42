/*
 * Medium order for a raw "Coffee" and a raw "Juice", next to the empty first list entries; wait
 * time 42, sprite 3.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoffeeAndJuice : Order
{
    public CoffeeAndJuice() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("Coffee");
        ingredients.Add("Juice");
        waitTime = 42f;
        orderSpriteIndex = 3;
        orderSize = OrderSize.medium;
    }
}
