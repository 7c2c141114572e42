/*
 * Medium order for two cooked "Fries", each serve removing one entry; wait time 45, order sprite
 * 65.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriesAndFries : Order
{
    public FriesAndFries() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("Fries");
        cooked.Add("Fries");
        waitTime = 45f;
        orderSpriteIndex = 65;
        orderSize = OrderSize.medium;
    }
}
