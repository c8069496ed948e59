/*
 * Keeps a main-menu card detail panel in step with stored card data by rewriting it every frame.
 * LateUpdate dispatches on the serialized cardType to one of four fill methods with the public
 * cardName, so another script only has to assign cardName and the panel follows by the end of that
 * frame. Each fill method calls ArchiveDataManager.Instance.GetItemAttributeByName again for every
 * field rather than holding the result, and the non-commander views reload the card art through
 * Resources.Load each frame. Unlike CardInformationInterface, no view here toggles a max-level
 * marker or modifier icons, and level_2 holds the bare level.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardInformationInterface_MainMenu : MonoBehaviour
{
    /// <summary>
    /// Chooses the fill method LateUpdate runs every frame; no code here changes it.
    /// </summary>
    [SerializeField] ItemType cardType;         // 卡牌类型
    /// <summary>
    /// Joined to imageID with no separator to form the Resources path.
    /// </summary>
    [SerializeField] string fileAddress_Image;  // 卡牌图片路径
    /// <summary>
    /// Read each frame by LateUpdate; for commander cards it must also match a child's name under
    /// each of the three containers.
    /// </summary>
    public string cardName;                     // 卡牌名称

    [SerializeField] Image image_ItemCard;      // 卡牌立绘
    /// <summary>
    /// Set to experiencePoints over maxExperiencePoints by the soldier, spell and building views.
    /// </summary>
    [SerializeField] Image image_FillAmount;    // 图片经验值填充

    [SerializeField] Text m_name;                // 名称
    [SerializeField] Text level;                // 等级
    [SerializeField] Text experiencePoints;     // 经验值
    [SerializeField] Text rarity;               // 稀有度
    [SerializeField] Text cd;                   // 生成速度
    [SerializeField] Text cost;                 // 战斗力
    [SerializeField] Text spawnCount;           // 生成数量
    [SerializeField] Text health;               // 生命值
    [SerializeField] Text attack_CD;            // 攻击速度
    [SerializeField] Text attack_Damage;        // 攻击力
    [SerializeField] Text attack_Range;         // 攻击距离
    [SerializeField] Text moveSpeed;            // 移动速度
    [SerializeField] Text describe;             // 描述

    [SerializeField] Text skill_Name;           // 主动技能名称
    [SerializeField] Text skill_describe;       // 主动技能描述  
    [SerializeField] Text pSkill_Name;          // 被动技能名称
    [SerializeField] Text pSkill_describe;      // 被动技能描述  

    [SerializeField] Text level_2;              // 等级_2
    [SerializeField] Text cost_2;               // 战斗力_2

    [SerializeField] Text gengYv;               // 更迭

    /// <summary>
    /// Receives the rarity enum cast to int in the non-commander views.
    /// </summary>
    [SerializeField] CardRarityStarShow cardRarityStarShow;

    /// <summary>
    /// LateUpdate runs after every Update in the frame, so a cardName set during Update is shown
    /// the same frame. The ifs test one value, so at most one view runs, and any other cardType
    /// writes nothing.
    /// </summary>
    private void LateUpdate()
    {
        if(cardType == ItemType.Generals)
        {
            ActivateObject_Generals(cardName);
        }
        if (cardType == ItemType.Soldier)
        {
            ActivateObject_Soldier(cardName);
        }
        if (cardType == ItemType.Spell)
        {
            ActivateObject_Spell(cardName);
        }
        if (cardType == ItemType.Building)
        {
            ActivateObject_Building(cardName);
        }
    }

    /// <summary>
    /// Shows the child objects for this commander and hides the others, so changing cardName
    /// leaves no previous commander's images showing.
    /// </summary>
    public void ActivateObject_Generals(string itemCardName)
    {
        // Iterating a Transform yields only its direct children, so only those are toggled;
        // Transform.Find with a slash walks nested names, and a missing container makes the
        // foreach throw a NullReferenceException.
        foreach (string path in new[] { "Image_副将图像", "Image_职业标签", "Image_被动技能描述/Image_副将名称" })
            foreach (Transform child in transform.Find(path))
                child.gameObject.SetActive(child.name == itemCardName);
        // Paths are container/card name; a missing child makes the .gameObject reads below throw,
        // while found ones are already active from the loop.
        Transform tran_adv = transform.Find("Image_副将图像" + "/" + itemCardName);
        Transform tran_biao = transform.Find("Image_职业标签" + "/" + itemCardName);
        Transform tran_biao_1 = transform.Find("Image_被动技能描述" + "/" + "Image_副将名称" + "/" + itemCardName);


        GameObject adv = tran_adv.gameObject;
        GameObject biao = tran_biao.gameObject;
        GameObject biao_1 = tran_biao_1.gameObject;
        adv.SetActive(true);
        biao.SetActive(true);
        biao_1.SetActive(true);

        // Every line repeats the lookup, so this view makes 17 GetItemAttributeByName calls per
        // frame.
        m_name.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).archiveData_ItemName;
        level.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).itemLevel.ToString();
        // Experience appears as a bare number, with no /max suffix.
        experiencePoints.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).experiencePoints.ToString();
        rarity.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).rarity.ToString();
        cd.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).cd.ToString() + " S";
        // Cost comes from the card data here, unlike the fixed 3 in CardInformationInterface's
        // commander view.
        cost.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).cost.ToString();
        spawnCount.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).spawnCount.ToString();
        health.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).health.ToString();
        attack_CD.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).attack_CD.ToString();
        attack_Damage.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).attck_Damage.ToString();
        attack_Range.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).attack_Range.ToString();
        moveSpeed.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).moveSpeed.ToString();
        describe.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).describe.ToString();

        skill_Name.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).skill_Name.ToString();
        skill_describe.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).skill_Description.ToString();

        pSkill_Name.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).pSkill_Name.ToString();
        pSkill_describe.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).pSkill_Description.ToString();



    }
    /// <summary>
    /// Fills the soldier view; this class has no modifier icons or max-level marker to set.
    /// </summary>
    void ActivateObject_Soldier(string itemCardName)
    {
        // Loads the card art from Resources on every frame, not only when cardName changes.
        image_ItemCard.sprite = Resources.Load<Sprite>(fileAddress_Image + ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).imageID.ToString());
        m_name.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).archiveData_ItemName;
        level.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).itemLevel.ToString();
        // Current over maximum, e.g. 30/60.
        experiencePoints.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).experiencePoints.ToString() + "/" + ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).maxExperiencePoints.ToString();
        rarity.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).rarity.ToString();
        cd.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).cd.ToString() + " S";
        cost.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).cost.ToString();
        spawnCount.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).spawnCount.ToString();
        health.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).health.ToString();
        attack_CD.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).attack_CD.ToString();
        attack_Damage.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).attck_Damage.ToString();
        attack_Range.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).attack_Range.ToString();
        moveSpeed.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).moveSpeed.ToString();
        describe.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).describe.ToString();
        // The rarity enum's integer value goes to the star display.
        cardRarityStarShow.rarityLevel = (int)(ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).rarity);
        // Bare level number, e.g. level 2 shows 2, where CardInformationInterface shows LV.2/3.
        level_2.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).itemLevel.ToString();
        cost_2.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).cost.ToString();
        gengYv.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).string_GengYv.ToString();
        // Casting the numerator forces float division: 45 of 90 gives 0.5.
        image_FillAmount.fillAmount = (float)ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).experiencePoints / ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).maxExperiencePoints;

    }
    /// <summary>
    /// Fills the spell view; spawn count, health, combat stats and cost_2 are not written and keep
    /// their earlier text.
    /// </summary>
    void ActivateObject_Spell(string itemCardName)
    {
        image_ItemCard.sprite = Resources.Load<Sprite>(fileAddress_Image + ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).imageID.ToString());
        m_name.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).archiveData_ItemName;
        level.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).itemLevel.ToString();
        experiencePoints.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).experiencePoints.ToString() + "/" + ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).maxExperiencePoints.ToString();
        rarity.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).rarity.ToString();
        cd.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).cd.ToString() + " S";
        cost.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).cost.ToString();
        describe.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).describe.ToString();
        cardRarityStarShow.rarityLevel = (int)(ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).rarity);
        level_2.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).itemLevel.ToString();
        
        gengYv.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).string_GengYv.ToString();
        // Same ratio as the soldier view, e.g. 0 of 50 gives an empty bar.
        image_FillAmount.fillAmount = (float)ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).experiencePoints / ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).maxExperiencePoints;

    }
    /// <summary>
    /// Fills the building view; unlike the building view in CardInformationInterface it writes no
    /// health, attack speed or damage.
    /// </summary>
    void ActivateObject_Building(string itemCardName)
    {
        image_ItemCard.sprite = Resources.Load<Sprite>(fileAddress_Image + ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).imageID.ToString());
        m_name.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).archiveData_ItemName;
        level.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).itemLevel.ToString();
        experiencePoints.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).experiencePoints.ToString() + "/" + ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).maxExperiencePoints.ToString();
        rarity.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).rarity.ToString();
        cd.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).cd.ToString() + " S";
        cost.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).cost.ToString();
        describe.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).describe.ToString();
        cardRarityStarShow.rarityLevel = (int)(ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).rarity);
        // Bare level number, as in the soldier and spell views.
        level_2.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).itemLevel.ToString();
        cost_2.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).cost.ToString();
        gengYv.text = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).string_GengYv.ToString();
        image_FillAmount.fillAmount = (float)ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).experiencePoints / ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).maxExperiencePoints;

    }
}
