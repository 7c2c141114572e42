/*
 * Medium order for two raw "IceCream" items, each serve removing one entry; wait time 44, order
 * sprite 12.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceCreamAndIceCream : Order
{
    public IceCreamAndIceCream() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("IceCream");
        ingredients.Add("IceCream");
        waitTime = 44f;
        orderSpriteIndex = 12;
        orderSize = OrderSize.medium;
    }
}
