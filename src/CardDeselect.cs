/*
 * Shows one confirmed card's level, name and cost from its archive record, and on Deselect removes
 * it from DataManager's confirmed list and destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardDeselect : MonoBehaviour
{
    public string cardName;
    private int level;
    [SerializeField]
    private Text text_Level;
    [SerializeField]
    private Text text_CardName;
    [SerializeField]
    private Text text_Cost;
    /// <summary>
    /// cardName must already be set here; CardConfirmList assigns it right after Instantiate, which
    /// is before Start runs.
    /// </summary>
    private void Start() {
    //重新讀取存檔資料
    level = PersistentSingleton<ArchiveDataManager>.Instance.GetItemAttributeByName(cardName).itemLevel;

    text_Level.text = level.ToString();
    text_CardName.text = cardName;
    text_Cost.text = PersistentSingleton<ArchiveDataManager>.Instance.GetItemAttributeByName(cardName).cost.ToString();
    }


    // 点击按钮删除当前卡牌
    public void Deselect()
    {
        PersistentSingleton<DataManager>.Instance.RemoveConfirmCardByName(cardName);

        Destroy(gameObject);
    }


}
