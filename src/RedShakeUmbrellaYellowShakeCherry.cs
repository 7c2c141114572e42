/*
 * Configures a medium order needing ShakeRedumbrella and ShakeYellowcherry ingredients after an
 * empty entry, with only the empty entry in its cooked list, a 42-second wait and sprite 43.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedShakeUmbrellaYellowShakeCherry : Order
{
    public RedShakeUmbrellaYellowShakeCherry() {
        ingredients = new List<string>();
        cooked = new List<string>();
        ingredients.Add(string.Empty);
        cooked.Add(string.Empty);
        ingredients.Add("ShakeRedumbrella");
        ingredients.Add("ShakeYellowcherry");
        waitTime = 42f;
        orderSpriteIndex = 43;
        orderSize = OrderSize.medium;
    }
}
