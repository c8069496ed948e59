/*
 * Fills a card detail panel with one card's stored attributes. OpenInformationPanel records the
 * name and dispatches on the serialized cardType to one of four fill methods. Each fill method
 * looks the card up through ArchiveDataManager.Instance.GetItemAttributeByName, keeps the result
 * in card_info, and writes its fields into Text and Image references wired in the Inspector.
 * Nothing here changes cardType, so a given panel always runs the same branch. The soldier, spell
 * and building views also load card art from Resources, set the rarity stars and experience bar,
 * and swap the experience text for a max-level marker from level 3.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardInformationInterface : MonoBehaviour
{
    /// <summary>
    /// Picks the fill method OpenInformationPanel runs; set it per panel in the Inspector, since no
    /// code here assigns it.
    /// </summary>
    [SerializeField] ItemType cardType;         // 卡牌类型
    /// <summary>
    /// Soldier view only: each object's name must equal the ToString of some atk_mod value, and
    /// only the match stays shown.
    /// </summary>
    public List<GameObject> atk_mod_icon;          // 加成类型
    /// <summary>
    /// Commander view only: matched by object name against the cardName field; all are hidden, then
    /// the match is shown.
    /// </summary>
    public List<GameObject> Commander_Skills;		// 将领技能面板表
    /// <summary>
    /// Joined to imageID with no separator, so a prefix Cards/ and id 12 would load the Resources
    /// path Cards/12.
    /// </summary>
    [SerializeField] string fileAddress_Image;  // 卡牌图片路径
    /// <summary>
    /// Assigned by OpenInformationPanel before dispatch; the commander view reads this field, not
    /// its parameter, to pick the skill panel.
    /// </summary>
    public string cardName;                     // 卡牌名称

    [SerializeField] Image image_ItemCard;      // 卡牌立绘
    [SerializeField] Image image_FillAmount;    // 图片经验值填充
    [SerializeField] GameObject image_MaxLevel;    // 满级图片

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

    [SerializeField] CardRarityStarShow cardRarityStarShow;

    ItemAttribute card_info;
    /// <summary>
    /// The four checks are separate ifs on one value, so at most one branch runs, and a cardType
    /// outside these four changes nothing but cardName.
    /// </summary>
    public void OpenInformationPanel(string _cardName)
    {
        cardName = _cardName;
        if (cardType == ItemType.Generals)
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
	/// Fills the commander view: it loads no card art and sets no stars, level_2, gengYv or
	/// experience bar, and cost is written as the fixed text 3 rather than from card_info.
	/// </summary>
	public void ActivateObject_Generals(string itemCardName)
	{
        card_info = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName);
        foreach (GameObject icon in Commander_Skills)
        {
            icon.SetActive(false);
        }

        // List.Find returns null when no object is named cardName, and SetActive then throws; a
        // direct call to this public method must set cardName first, since the parameter is not
        // used in this lookup.
        Commander_Skills.Find(i => i.name == cardName).SetActive(true);
        // These paths must exist under this panel with a child named after the card, or the
        // .gameObject lines below throw; the other commanders' children are hidden first.
        foreach (string path in new[] { "Image_副将图像", "Image_职业标签", "Image_被动技能描述/Image_副将名称" })
            foreach (Transform child in transform.Find(path))
                child.gameObject.SetActive(child.name == itemCardName);
        Transform tran_adv = transform.Find("Image_副将图像" + "/" + itemCardName);
        Transform tran_biao = transform.Find("Image_职业标签" + "/" + itemCardName);
        Transform tran_biao_1 = transform.Find("Image_被动技能描述" + "/" + "Image_副将名称"+"/"+itemCardName);

        GameObject adv = tran_adv.gameObject;
        GameObject biao = tran_biao.gameObject;
        GameObject biao_1 = tran_biao_1.gameObject;

        adv.SetActive(true);
        biao.SetActive(true);
        biao_1.SetActive(true);
     
        // Experience is shown as a bare number, without the /max suffix of the other views.
        m_name.text = card_info.archiveData_ItemName;
        level.text = card_info.itemLevel.ToString();
        experiencePoints.text = card_info.experiencePoints.ToString();
        rarity.text = card_info.rarity.ToString();
        cd.text = card_info.cd.ToString() + " S";
        cost.text = 3.ToString();
        spawnCount.text = card_info.spawnCount.ToString();
        health.text = card_info.health.ToString();
        attack_CD.text = card_info.attack_CD.ToString();
        attack_Damage.text = card_info.attck_Damage.ToString();
        attack_Range.text = card_info.attack_Range.ToString();
        moveSpeed.text = card_info.moveSpeed.ToString();
        describe.text = card_info.describe.ToString();

        skill_Name.text = card_info.skill_Name.ToString();
        skill_describe.text = card_info.skill_Description.ToString();

        pSkill_Name.text = card_info.pSkill_Name.ToString();
        pSkill_describe.text = card_info.pSkill_Description.ToString();
    }
    /// <summary>
    /// Fills the soldier view: picks the attack-modifier icon, loads card art, writes stats, stars
    /// and experience, then sets the max-level marker.
    /// </summary>
    void ActivateObject_Soldier(string itemCardName)
    {
        card_info = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName);
        
        // Hiding all icons first keeps a reused panel from showing the previous card's modifier
        // alongside this one.
        foreach(GameObject icon in atk_mod_icon)
        {
            icon.SetActive(false);
        }

        Debug.Log(card_info.atk_mod.ToString());
        // The enum value's name is the key: the icon whose object name equals atk_mod.ToString()
        // is shown; with no match Find returns null and SetActive throws.
        atk_mod_icon.Find(i => i.name == card_info.atk_mod.ToString()).SetActive(true);
        Debug.Log(atk_mod_icon.Find(i => i.name == card_info.atk_mod.ToString()).name);

        // Resources.Load returns null for a path holding no Sprite, which leaves the Image without
        // a sprite instead of throwing.
        image_ItemCard.sprite = Resources.Load<Sprite>(fileAddress_Image + card_info.imageID.ToString());
        m_name.text = card_info.archiveData_ItemName;
        level.text = card_info.itemLevel.ToString();
        experiencePoints.text = card_info.experiencePoints.ToString() + "/" + card_info.maxExperiencePoints.ToString();
        rarity.text = card_info.rarity.ToString();
        cd.text = card_info.cd.ToString() + " S";
        cost.text = card_info.cost.ToString();
        spawnCount.text = card_info.spawnCount.ToString();
        health.text = card_info.health.ToString();
        attack_CD.text = card_info.attack_CD.ToString();
        attack_Damage.text = card_info.attck_Damage.ToString();
        attack_Range.text = card_info.attack_Range.ToString();
        moveSpeed.text = card_info.moveSpeed.ToString();
        describe.text = card_info.describe.ToString();
        // The rarity enum's integer value is handed to the star display.
        cardRarityStarShow.rarityLevel = (int)card_info.rarity;
        // Level over a fixed cap of 3, e.g. level 2 gives LV.2/3; the same 3 is the threshold for
        // the max-level marker below.
        level_2.text = "LV."+card_info.itemLevel.ToString() + "/3";
        cost_2.text = card_info.cost.ToString();
        gengYv.text = card_info.string_GengYv.ToString();
        // Casting one operand forces float division, so 30 of 60 gives 0.5.
        image_FillAmount.fillAmount = (float)card_info.experiencePoints / card_info.maxExperiencePoints;
        // At level 3 or above the max-level marker replaces the experience text; below it they
        // are turned back, so a panel reused for a lower-level card shows its experience.
        if (card_info.itemLevel >= 3)
        {
            image_MaxLevel.SetActive(true);
            experiencePoints.enabled = false;
        }
        else
        {
            image_MaxLevel.SetActive(false);
            experiencePoints.enabled = true;
        }
    }
    /// <summary>
    /// Fills the spell view: like the soldier view but without modifier icons, spawn count, health,
    /// combat stats or cost_2, whose Text fields keep their earlier contents.
    /// </summary>
    void ActivateObject_Spell(string itemCardName)
    {
        card_info = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName);

        image_ItemCard.sprite = Resources.Load<Sprite>(fileAddress_Image + card_info.imageID.ToString());
        m_name.text = card_info.archiveData_ItemName;
        level.text = card_info.itemLevel.ToString();
        experiencePoints.text = card_info.experiencePoints.ToString() + "/" + card_info.maxExperiencePoints.ToString();
        rarity.text = card_info.rarity.ToString();
        cd.text = card_info.cd.ToString() + " S";
        cost.text = card_info.cost.ToString();
        describe.text = card_info.describe.ToString();
        cardRarityStarShow.rarityLevel = (int)card_info.rarity;
        level_2.text = "LV."+card_info.itemLevel.ToString() + "/3";

        gengYv.text = card_info.string_GengYv.ToString();
        image_FillAmount.fillAmount = (float)card_info.experiencePoints / ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName).maxExperiencePoints;

        if (card_info.itemLevel >= 3)
        {
            image_MaxLevel.SetActive(true);
            experiencePoints.enabled = false;
        }
        else
        {
            image_MaxLevel.SetActive(false);
            experiencePoints.enabled = true;
        }
    }
    /// <summary>
    /// Fills the building view: like the soldier view but without modifier icons, spawn count,
    /// range or move speed; level_2 is spelled Lv. here.
    /// </summary>
    void ActivateObject_Building(string itemCardName)
    {
        Debug.Log("open_build");
        card_info = ArchiveDataManager.Instance.GetItemAttributeByName(itemCardName);

        image_ItemCard.sprite = Resources.Load<Sprite>(fileAddress_Image + card_info.imageID.ToString());
        m_name.text = card_info.archiveData_ItemName;
        level.text = card_info.itemLevel.ToString();
        experiencePoints.text = card_info.experiencePoints.ToString() + "/" + card_info.maxExperiencePoints.ToString();
        rarity.text = card_info.rarity.ToString();
        cd.text = card_info.cd.ToString() + " S";
        cost.text = card_info.cost.ToString();
        describe.text = card_info.describe.ToString();
        cardRarityStarShow.rarityLevel = (int)card_info.rarity;
        level_2.text = "Lv." + card_info.itemLevel.ToString() + "/3";
        cost_2.text = card_info.cost.ToString();
        health.text = card_info.health.ToString();
        attack_CD.text = card_info.attack_CD.ToString();
        attack_Damage.text = card_info.attck_Damage.ToString();
        gengYv.text = card_info.string_GengYv.ToString();
        image_FillAmount.fillAmount = (float)card_info.experiencePoints / card_info.maxExperiencePoints;

        if (card_info.itemLevel >= 3)
        {
            image_MaxLevel.SetActive(true);
            experiencePoints.enabled = false;
        }
        else
        {
            image_MaxLevel.SetActive(false);
            experiencePoints.enabled = true;
        }

    }
}
