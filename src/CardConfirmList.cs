/*
 * Builds the confirmed-card list once at Start. For each card in DataManager's list it spawns
 * cardPrefab under transformParent_Card, hands the name to that object's CardDeselect, and sets
 * the child image named image_CardBagName from a Resources sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardConfirmList : MonoBehaviour
{
    [SerializeField]
    private GameObject cardPrefab;
    [SerializeField]
    private Transform transformParent_Card;
    [SerializeField]
    private string image_CardBagName;
    [SerializeField]
    private string fileAddress_Image ;
    void OnEnable()
    {
    }
    void Start()
    {
        //加载已选中的卡牌（确认卡牌）
        //获得卡牌列表
        List<ConfirmCard> cardList =PersistentSingleton<DataManager>.Instance.GetCardList();
        //加载所有卡牌
        for(int i=0;i<cardList.Count;i++)
        {
            GameObject card = Instantiate(cardPrefab, transformParent_Card);
            card.GetComponent<CardDeselect>().cardName =cardList[i].Name;
            // The resource path is fileAddress_Image followed directly by the item's imageID, with
            // no separator inserted between them.
            card.transform.Find(image_CardBagName).GetComponent<Image>().sprite =Resources.Load<Sprite>(fileAddress_Image +PersistentSingleton<ArchiveDataManager>.Instance.GetItemAttributeByName(cardList[i].Name).imageID.ToString());

        }

    }

}
