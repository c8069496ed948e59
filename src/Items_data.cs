/*
 * Item rarity tiers and item kinds; 无 closes ItemType with value 4.
 */
using UnityEngine;

public enum ItemRarity
{
    Normal,
    Common,
    Rare,
    Elite,
    Legendary
}
public enum ItemType
{
    Generals,
    Soldier,
    Spell,
    Building,
    无
}
