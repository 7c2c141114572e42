/*
 * Medium order for a raw "Juice" and a raw "IceCream", next to the empty first list entries; wait
 * time 42, sprite 5.
 */
using System.Collections.Generic;
using UnityEngine;

public class JuiceAndIceCream : Order
{
    public JuiceAndIceCream() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("Juice");
        ingredients.Add("IceCream");
        waitTime = 42f;
        orderSpriteIndex = 5;
        orderSize = OrderSize.medium;
    }
}
