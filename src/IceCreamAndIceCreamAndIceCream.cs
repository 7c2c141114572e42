/*
 * Large order for three raw "IceCream" items, one entry removed per item served, so three serves
 * or a tray of three; wait time 55, order sprite 7.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceCreamAndIceCreamAndIceCream : Order
{
    public IceCreamAndIceCreamAndIceCream() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("IceCream");
        ingredients.Add("IceCream");
        ingredients.Add("IceCream");
        waitTime = 55f;
        orderSpriteIndex = 7;
        orderSize = OrderSize.large;
    }
}
