/*
 * Medium order for a raw "IceCream" and a raw "Coffee", next to the empty first list entries; wait
 * time 44, order sprite 4.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceCreamAndCoffee : Order
{
    public IceCreamAndCoffee() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("IceCream");
        ingredients.Add("Coffee");
        waitTime = 44f;
        orderSpriteIndex = 4;
        orderSize = OrderSize.medium;
    }
}
