using System.Collections.Generic;

/// <summary>
/// One card's saved stats; JsonUtility needs [Serializable] and public fields, so renaming a field
/// drops its value from existing save files.
/// </summary>
[System.Serializable]
public class ItemAttribute
{
    public int imageID;              //ID
    public string archiveData_ItemName; // 卡牌名称
    public ItemRarity rarity;        // 卡牌稀有度
    public ItemType type;           // 卡牌类型
    public int itemLevel;            // 卡牌等级
    public int maxExperiencePoints;  // 卡牌最大经验
    public int cd;                  // 冷却时间
    public int spawnCount;          // 单附将生成数量
    public int cost;                // 放置扣费
    public Card_Health health;        // 健康值
    public Card_AttcakCD attack_CD;          // 攻击间隔
    public Card_AttckDamage attck_Damage;       // 攻击伤害
    public Card_AttckRange attack_Range;       // 攻击范围
    public Card_MoveSpeed moveSpeed;          // 移动速度
    public Card_atk_mod atk_mod;          //攻击方式
    public string describe;         // 字段描述
    public string skill_Name;       // 技能名称
    public string skill_Description; // 技能描述
    public string pSkill_Name;        // 被动技名称
    public string pSkill_Description; // 被动技描述
    public string string_GengYv;     // 简介
    /// <summary>
    /// Only the initializer default; a loaded save keeps whatever value the file holds.
    /// </summary>
    public bool Is_new = false;             //是否为新卡
}



/// <summary>
/// Root object written whole to the JSON save file; every setter in ArchiveDataManager rewrites all
/// of it.
/// </summary>
[System.Serializable]
public class ArchiveData
{
    public int value_Coin;
    public int value_Food;
    public int value_Lottery;
    public List<ItemAttribute> itemAttributes = new List<ItemAttribute>();
    public bool iswin;
    public bool is_tip_hide; //是否显示引导
    public bool Have_archive;
    public bool Is_dianzhang = false;
    public bool UnFirstGame;

    public int Destroy_Contry_count;                          //摧毁设施次数（成就）
    public bool CToJ = false;
    public bool CToW = false;
    #region 统计数据
    public float allGameTime;                   // 总游戏时长
    public int allCostFood;                     // 总消耗粮草数
    public int allCaptureCityCount;             // 占领 城镇/关隘/险道 数量
    public int allLotteryCount;                 // 总抽卡次数
    #endregion
    #region 关卡数据
    /// <summary>
    /// No initializer, so a save loaded without this key leaves it null until Initialize_LevelData
    /// runs.
    /// </summary>
    public List<Level> levels; // 关卡信息

    #endregion
    #region 已确认卡牌列表（完成默认预览卡牌）
    /// <summary>
    /// Replaced by reference in SetData_ConfirmCardList, so this can be the same list DataManager
    /// edits.
    /// </summary>
    public List<ConfirmCard> confirmCards = new List<ConfirmCard>();  // 已确认预览卡牌列表
    public string generalName;                                      // 已确认副将
    #endregion
}
