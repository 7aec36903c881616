/*
 * Looks up rarity entries by index from an inspector-set array and paints images, legacy texts or
 * TextMeshPro texts with the chosen entry's color.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Rarity : MonoBehaviour
{
    [SerializeField] private LootboxContentDescription[] _rarityContainers;
    
    public LootboxContentDescription GetRarity(int index)
    {
        // An index at or past the array length throws with a message naming the index; a negative
        // index throws from the array access itself.
        if (index >= _rarityContainers.Length)
            throw new IndexOutOfRangeException("No rarity container with index " + index);
		
        return _rarityContainers[index];
    }

    public void ColorElements(int rarity, params Image[] args)
    {
        // With an empty args list nothing is looked up, so an invalid rarity goes unnoticed.
        for (var i = 0; i < args.Length; i++)
            args[i].color = GetRarity(rarity).Color;
    }

    public void ColorElements(int rarity, params Text[] args)
    {
        for (var i = 0; i < args.Length; i++)
            args[i].color = GetRarity(rarity).Color;
    }
    
    public void ColorElements(int rarity, params TextMeshProUGUI[] args)
    {
        for (var i = 0; i < args.Length; i++)
            args[i].color = GetRarity(rarity).Color;
    }
}
