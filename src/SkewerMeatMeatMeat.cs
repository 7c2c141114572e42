/*
 * Configures a food-type order with three cooked MeatChop entries after an empty one, a 50-second
 * wait and sprite 18. It stays medium-sized despite three items.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkewerMeatMeatMeat : Order
{
    public SkewerMeatMeatMeat()
    {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        cooked.Add("MeatChop");
        cooked.Add("MeatChop");
        cooked.Add("MeatChop");
        orderType = "food";
        waitTime = 50f;
        orderSpriteIndex = 18;
        orderSize = OrderSize.medium;
    }
}
