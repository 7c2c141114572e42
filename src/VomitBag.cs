/*
 * Configures a small vomitbag-type order needing a VomitBag ingredient after an empty entry, with
 * sprite 9 and a 12-second wait, the shortest of these orders.
 */
using System.Collections.Generic;
using UnityEngine;

public class VomitBag : Order
{
    public VomitBag()
    {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("VomitBag");
        orderType = "vomitbag";
        waitTime = 12f;
        orderSpriteIndex = 9;
        orderSize = OrderSize.small;
    }
}
