/*
 * Configures a medium order needing two cooked Potato entries after an empty one, with a 40-second
 * wait and sprite 64.
 */
using System.Collections.Generic;
using UnityEngine;

public class PotatoAndPotato : Order
{
    public PotatoAndPotato() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("Potato");
        cooked.Add("Potato");
        waitTime = 40f;
        orderSpriteIndex = 64;
        orderSize = OrderSize.medium;
    }
}
