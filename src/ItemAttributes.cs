/*
 * Asset holding the list of item attribute records, creatable from the editor menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Item_Data", menuName = "Date/Item_Data")]
public class ItemAttributes : ScriptableObject
{
    public List<ItemAttribute> ItemAttributeList;
}
