/*
 * Medium order for a raw "ShakeBlue" and a raw "Coffee", next to the empty first entries of both
 * lists; wait time 46, sprite 36.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlueShakeAndCoffee : Order
{
    public BlueShakeAndCoffee() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeBlue");
        ingredients.Add("Coffee");
        waitTime = 46f;
        orderSpriteIndex = 36;
        orderSize = OrderSize.medium;
    }
}
