/*
 * Medium order for two raw "Juice" items, one entry removed per serve; wait time 40, order sprite
 * 6.
 */
using System.Collections.Generic;
using UnityEngine;

public class JuiceAndJuice : Order
{
    public JuiceAndJuice() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("Juice");
        ingredients.Add("Juice");
        waitTime = 40f;
        orderSpriteIndex = 6;
        orderSize = OrderSize.medium;
    }
}
