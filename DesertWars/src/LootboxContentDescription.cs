using System;
using UnityEngine;

/// <summary>One rarity: its color and the localization keys of its car and weapon names.</summary>
[Serializable]
public class LootboxContentDescription
{
    public Color Color;
    public string Car;
    public string Weapon;

    public string GetHexColor()
    {
        return DraviBex.Utils.ColorUnitls.ColorToHex(Color);
    }
}
