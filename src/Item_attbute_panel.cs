/*
 * Keeps a grid of CardInformation children in order: on each enable it refreshes every card,
 * compares the saved item count with the active card count, and rebuilds the child order. Active
 * cards come first, sorted by Card_ID, and inactive cards follow in the order they were found.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_attbute_panel : MonoBehaviour
{
    public List<CardInformation> card_info_list;

    public List<ItemAttribute> itemAttributes;

    public ItemType attbute_type;

    bool Is_Order;

    public Transform patent;


    private void OnEnable()
    {
        // The child list is gathered only on the first enable and reused after that, so cards
        // added to the hierarchy later are not picked up.
        if (card_info_list == null || card_info_list.Count < 1)
        {
            card_info_list = new List<CardInformation>();

            itemAttributes = new List<ItemAttribute>();

            GetComponentsInChildren<CardInformation>(card_info_list);
        }

        foreach (CardInformation item in card_info_list)
        {
            item.Show_Card_info();
        }

        open_panel();
        Orde_Card();
    }

    //检查已激活的卡牌数量是否与可用的物品数量一致
    public void open_panel()
    {
        itemAttributes = PersistentSingleton<ArchiveDataManager>.Instance.GetData_ItemAttributeList();

        int attribute_count = itemAttributes.FindAll(i => i.type == attbute_type || i.itemLevel >= 1).Count;

        int active_count = card_info_list.FindAll(i => i.is_Active).Count;

        if (attribute_count != active_count)
        {
            Is_Order = true;
        }

    }


    public void Orde_Card()
    {
        List<CardInformation> list = card_info_list.FindAll(i => i.is_Active);

        list.Sort((CardInformation a, CardInformation b) =>
        {
            return a.Card_ID.CompareTo(b.Card_ID);
        });
        // Setting parent makes a transform the last of its new siblings. Parking every card under
        // patent and then re-adding them in order rebuilds the sibling order, so active IDs 7 and
        // 2 plus one inactive card end up as 2, 7, then the inactive card.
        foreach (CardInformation card in card_info_list)
        {
            card.transform.parent = patent;
        }

        foreach (CardInformation card in list)
        {
            card.transform.parent = transform;
        }

        List<CardInformation> inactive_list = card_info_list.FindAll(i => !i.is_Active);

        foreach (CardInformation card in inactive_list)
        {
            card.transform.parent = transform;
        }

        Is_Order = false;
    }


}
