/*
 * Builds the card bag screen and turns picked cards into confirmed cards. On Start it reads every
 * ItemAttribute from ArchiveDataManager and spawns one image for each Soldier, Spell or Building
 * item under that type's panel, with a CardInformation that points back here. Opening a card fills
 * that type's information panel and rebinds the panel's confirm button. Confirming either records
 * the general's name in DataManager or adds a ConfirmCard with a matching icon. OnEnable clears
 * every icon when DataManager.GetCardList() is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardBagSystem : MonoBehaviour
{
    [Header("#      各卡包面板位置")]
    [SerializeField] private Transform transformParent_Soldier;
    [SerializeField] private Transform transformParent_Spell;
    [SerializeField] private Transform transformParent_Building;

    [Header("#      生成图片设置")]
    [SerializeField] private GameObject image_CardBag;
    /// <summary>
    /// Name of the child Image that receives the card sprite, both in the bag image and in the
    /// confirm icon prefab.
    /// </summary>
    [SerializeField] private string    image_CardBagName;
    /// <summary>
    /// Resources path prefix; the card's imageID is appended as text, so a prefix of "Icons/" and
    /// imageID 7 load the sprite at "Icons/7".
    /// </summary>
    [SerializeField] private string    fileAddress_Image;

     [Header("#      卡牌详细信息设置")]
    [SerializeField] private GameObject InformationInterface_Generals;
    [SerializeField] private GameObject InformationInterface_Soldier;
    [SerializeField] private GameObject InformationInterface_Spell;
    [SerializeField] private GameObject InformationInterface_Building;

    /// <summary>
    /// Filled in InitializeImage from ArchiveDataManager; it is the list the bag images are spawned
    /// from.
    /// </summary>
    private List<ItemAttribute> itemAttributes;


    [Header("#      选中卡牌")]
    [SerializeField] private Transform transformParent_IconConfirmCard;
    [SerializeField] private GameObject icon_confirmCard;
    public Transform drag_item_parent;
    public RectTransform Card_slot;
    public Transform Card_temp;
    public void OnEnable() {

        // When the card list is empty on re-enable, every leftover confirm icon is destroyed,
        // found by its CardDeselect component, so the icon row shows no cards.
        if(PersistentSingleton<DataManager>.Instance.GetCardList().Count <1)
        {
            foreach (var c  in transformParent_IconConfirmCard.GetComponentsInChildren<CardDeselect>())
            {
                GameObject.Destroy(c.gameObject);
            }
        }
    }

    private void Start()
    {
        
        InitializeImage();
    }

    // 加载和设置Image
    private void InitializeImage()
    {
        itemAttributes = PersistentSingleton<ArchiveDataManager>.Instance.GetData_ItemAttributeList();

        foreach (ItemAttribute item in itemAttributes)
        {
            // Generals and any other type map to a null parent and get no bag image.
            Transform parentTransform = GetParentTransform(item.type);

            if (parentTransform != null)
            {
                SpawnCardBagImage(parentTransform, item.archiveData_ItemName, item.type);
            }
        }
    }

    // 获取对应的父级Transform
    private Transform GetParentTransform(ItemType itemType)
    {
        switch (itemType)
        {
            case ItemType.Soldier:
                return transformParent_Soldier;
            case ItemType.Spell:
                return transformParent_Spell;
            case ItemType.Building:
                return transformParent_Building;
            default:
                return null;
        }
    }

    // 生成包含卡牌和相关逻辑的图像
    private void SpawnCardBagImage(Transform parentTransform, string itemCardName, ItemType itemType)
    {
        GameObject cardBagImage = Instantiate(image_CardBag, parentTransform);

        SetItemImagePrefabName(cardBagImage, itemCardName,itemType);

        SetCardBagImageData(cardBagImage,  itemCardName);

        AddButtonListener(cardBagImage, itemType, itemCardName);
    }

    // 填充卡牌图像信息
    private void SetCardBagImageData(GameObject cardBagImage, string itemCardName)
    {
        // Find must reach a child named image_CardBagName that has an Image, and
        // GetItemAttributeByName must know the name, or this throws; Resources.Load returns null
        // for a missing file, which leaves the Image with no sprite.
        cardBagImage.transform.Find(image_CardBagName).GetComponent<Image>().sprite = Resources.Load<Sprite>(
        fileAddress_Image + PersistentSingleton<ArchiveDataManager>.Instance.GetItemAttributeByName(itemCardName).imageID.ToString());
    }

    // 获取按钮
    private void AddButtonListener(GameObject cardBagImage, ItemType itemType, string itemCardName)
    {
        Button alreadyHaveButton = cardBagImage.transform.Find("AlreadyHave").GetComponent<Button>();
    }

    // 按钮点击处理
    public void OnAlreadyHaveButtonClicked(ItemType itemType, string itemCardName)
    {
        // Each case first fills and rebinds the panel through ActivateObject_*, then shows that
        // panel; Generals has no case here and falls through to the warning.
        switch (itemType)
        {
            case ItemType.Soldier:
                ActivateObject_Soldier(itemCardName ,itemType);
                InformationInterface_Soldier.SetActive(true);
                break;
            case ItemType.Spell:
                ActivateObject_Spell(itemCardName ,itemType);
                InformationInterface_Spell.SetActive(true);
                break;
            case ItemType.Building:
                ActivateObject_Building(itemCardName ,itemType);
                InformationInterface_Building.SetActive(true);
                break;
            default:
                Debug.LogWarning("Unknown item type");
                break;
        }
    }

    /// <summary>
    /// Entry point for generals: it fills the general's panel and binds its confirm button, but
    /// unlike OnAlreadyHaveButtonClicked it does not SetActive the panel itself.
    /// </summary>
    public void ActivateObject_Generals(string itemCardName)
    {   // 打开卡牌详细信息界面
        InformationInterface_Generals.GetComponent<CardInformationInterface>().OpenInformationPanel(itemCardName);

        // 添加监听
        AddButtonListener_ConfirmCard(itemCardName ,ItemType.Generals);
    }

    // 激活对应物体
    private void ActivateObject_Soldier(string itemCardName, ItemType itemType)
    {
        // 打开卡牌详细信息界面
        InformationInterface_Soldier.GetComponent<CardInformationInterface>().OpenInformationPanel(itemCardName);

        // 添加监听
         AddButtonListener_ConfirmCard(itemCardName ,itemType);
    }

    private void ActivateObject_Spell(string itemCardName, ItemType itemType)
    {
        InformationInterface_Spell.GetComponent<CardInformationInterface>().OpenInformationPanel(itemCardName);

         AddButtonListener_ConfirmCard(itemCardName ,itemType);
    }

    private void ActivateObject_Building(string itemCardName, ItemType itemType)
    {
        InformationInterface_Building.GetComponent<CardInformationInterface>().OpenInformationPanel(itemCardName);

        // 添加监听
        AddButtonListener_ConfirmCard(itemCardName ,itemType);
    }
    

    // 设置itemImagePrefab上挂载的卡牌名
    private void SetItemImagePrefabName(GameObject cardBagImage, string itemCardName, ItemType type)
    {
        // Gives the spawned image what CardInformation needs: card name and type, this system as
        // cardBag and Card_temp as temp_card; the prefab must carry a CardInformation or this
        // throws.
        CardInformation cardInformation = cardBagImage.transform.GetComponent<CardInformation>();
        cardInformation.cardName = itemCardName;
        cardInformation.type = type;
        cardInformation.cardBag = this ;
        cardInformation.temp_card = Card_temp;

    }

    // 添加按钮监听，用以添加截留卡牌
    public void AddButtonListener_ConfirmCard(string itemCardName ,ItemType itemType)
    {
        // Each panel has one child named "Button_确认"; Find without a path searches only direct
        // children, so the button must sit right under the panel.
        Button targetButton = null;

        switch (itemType)
        {
            case ItemType.Generals:
                targetButton = InformationInterface_Generals.transform.Find("Button_确认").GetComponent<Button>();
                break;
                
            case ItemType.Soldier:
                targetButton = InformationInterface_Soldier.transform.Find("Button_确认").GetComponent<Button>();
                break;

            case ItemType.Spell:
                targetButton = InformationInterface_Spell.transform.Find("Button_确认").GetComponent<Button>();
                break;

            case ItemType.Building:
                targetButton = InformationInterface_Building.transform.Find("Button_确认").GetComponent<Button>();
                break;

            default:
                Debug.LogError("Invalid item type");
                return;
        }

        // 移除之前的监听器并添加新的监听器
        targetButton.onClick.RemoveAllListeners();
        // The lambda captures this card's name and type, so the button acts only on the card
        // opened last in that panel; opening A and then B on the soldier panel leaves only B's
        // listener.
        targetButton.onClick.AddListener(() =>
        {
            if(itemType == ItemType.Generals)
            {
                // A general never enters the confirm list: its name only goes to name_Generals,
                // which CardActivateObject_Generals reads, and this is skipped if a confirm card
                // already has that name.
                if (!PersistentSingleton<DataManager>.Instance.ContainsConfirmCard(itemCardName))
                {
                    PersistentSingleton<DataManager>.Instance.name_Generals = itemCardName;
                }
                else
                {
                    Debug.LogWarning("ConfirmCard for General already exists.");
                }

            }
            else{
                Add_Comfirem_card(itemCardName, itemType);
            }

            
        });
    }

    // 添加已经确定的卡牌
    public void Add_Comfirem_card(string itemCardName ,ItemType itemType)
    {
        // 检查是否达到最大限制
        if (PersistentSingleton<DataManager>.Instance.confirmCards.Count >= PersistentSingleton<DataManager>.Instance.maxConfirmCards)
        {
            // The limit is checked before the duplicate check, so with maxConfirmCards 8 and 8
            // cards even a new name stops here.
            Debug.LogWarning("Cannot add more ConfirmCards, the limit is reached.");
            return;
        }

        // 检查是否已经包含同名的ConfirmCard
        if (!PersistentSingleton<DataManager>.Instance.ContainsConfirmCard(itemCardName))
        {
            // The attribute is fetched again by name, so the ConfirmCard takes type, name, level,
            // imageID and rarity from the archive, not from the caller's itemType.
            ItemAttribute itemAttributeTemporarily = PersistentSingleton<ArchiveDataManager>.Instance.GetItemAttributeByName(itemCardName);
            // itemCardName为卡牌在ItemAttributeList里的名字
            // Resources/Icons/字典对应的图片，即itemAttribute.imageID，这个属性值为文件名字
            PersistentSingleton<DataManager>.Instance.AddConfirmCard(new ConfirmCard(
                itemAttributeTemporarily.type,
                itemAttributeTemporarily.archiveData_ItemName,
                itemAttributeTemporarily.itemLevel,
                itemAttributeTemporarily.imageID,
                itemAttributeTemporarily.rarity
                ));
                
            // One icon is added for each new card; it reuses the bag image's sprite code, so
            // icon_confirmCard needs a child named image_CardBagName and a CardDeselect component.
            GameObject iconConfirmCard = Instantiate(icon_confirmCard, transformParent_IconConfirmCard);
            // 设置图片信息
            iconConfirmCard.GetComponent<CardDeselect>().cardName = itemCardName;
            SetCardBagImageData(iconConfirmCard,  itemCardName);

        }
        else
        {
            Debug.LogWarning("ConfirmCard with the same name already exists.");
        }
    }

    
}
