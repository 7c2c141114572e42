/*
 * Medium order for a raw "ShakeBlue" and a cooked "Fries", next to the empty first list entries;
 * wait time 48, sprite 70.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriesAndBlueShake : Order
{
    public FriesAndBlueShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeBlue");
        cooked.Add("Fries");
        waitTime = 48f;
        orderSpriteIndex = 70;
        orderSize = OrderSize.medium;
    }
}
