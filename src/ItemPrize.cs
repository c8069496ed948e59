/*
 * Pairs an item name with its rarity as a simple prize record.
 */
using UnityEngine;

[System.Serializable]
public class ItemPrize
{
    public string Name { get; set; }
    public ItemRarity Rarity { get; set; }

    public ItemPrize(string name, ItemRarity rarity)
    {
        Name = name;
        Rarity = rarity;
    }
}
