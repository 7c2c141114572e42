/*
 * Medium order for a raw "ShakePurple" and a cooked "Fries", next to the empty first list entries;
 * wait time 48, sprite 72.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriesAndPurpleShake : Order
{
    public FriesAndPurpleShake() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakePurple");
        cooked.Add("Fries");
        waitTime = 48f;
        orderSpriteIndex = 72;
        orderSize = OrderSize.medium;
    }
}
