/*
 * Large order for a raw "ShakeBlue" plus a cooked "MeatChop", which a skewer of cooked pieces can
 * supply; wait 55, sprite 79.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlueShakeSkewerMeat : Order
{
    public BlueShakeSkewerMeat() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeBlue");
        cooked.Add("MeatChop");
        waitTime = 55f;
        orderSpriteIndex = 79;
        orderSize = OrderSize.large;
    }
}
