/*
 * Serializable record of one card's type, name, cooldown, cost and level.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
[System.Serializable]
public class Card_Info
{
    public Card_Type type;
    public string name;
    public float CD;
    public float Cost;
    public int LV;
}
