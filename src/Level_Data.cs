/*
 * Serializable save records. ItemAttribute holds a card's stats, texts and growth state, and
 * AddExperience raises its level by rarity-based thresholds up to level 3. Level keeps one stage's
 * unlock, completion and display flags plus the names of the levels before and after it.
 * ArchiveData gathers resources, flags, levels, cards and lifetime counters into one object.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


[Serializable]
public class ItemAttribute
{
    public int imageID;
    public string archiveData_ItemName;
    public ItemRarity rarity;//稀有度
    public ItemType type;//类型
    public int itemLevel;//当前等级
    public int experiencePoints;//当前经验值
    public int maxExperiencePoints; //最大经验值
    public int cd;
    public int spawnCount;
    public int cost;
    public Card_Health health;
    public Card_AttcakCD attack_CD;
    public Card_AttckDamage attck_Damage;
    public Card_AttckRange attack_Range;
    public Card_MoveSpeed moveSpeed;
    public Card_atk_mod atk_mod;
    public string describe;
    public string skill_Name;
    public string skill_Description;
    public string pSkill_Name;
    public string pSkill_Description;

    public string string_GengYv;
    public bool Is_new;
    /// <summary>
    /// At level 3 or more nothing changes, not even experience. Each call adds one point. Reaching
    /// the threshold raises the level, resets experience to 1 rather than 0, and sets the next
    /// threshold to the new level times 10, 4, 2 or 1 for Common, Rare, Elite and Legendary.
    /// Example: Rare at level 1 with 3 of 4 points goes to level 2 with 1 of 8.
    /// </summary>
    private void LevelUp()
    {
        if (itemLevel >= 3)
        {
            return;
        }
        experiencePoints++;
        // A rarity outside these four cases gains the point but never levels.
        switch (rarity)
        {
            case ItemRarity.Common:
                if (experiencePoints >= maxExperiencePoints)
                {
                    itemLevel++;
                    // Is_new is set only on reaching level 1 and is not cleared here.
                    if (itemLevel == 1)
                    {
                        Is_new = true;
                    }
                    experiencePoints = 1;
                    maxExperiencePoints = (itemLevel) * 10;
                }
                break;
            case ItemRarity.Rare:
                if (experiencePoints >= maxExperiencePoints)
                {
                    itemLevel++;
                    if (itemLevel == 1)
                    {
                        Is_new = true;
                    }
                    experiencePoints = 1;
                    maxExperiencePoints = (itemLevel) * 4;
                }
                break;
            case ItemRarity.Elite:
                if (experiencePoints >= maxExperiencePoints)
                {
                    itemLevel++;
                    if (itemLevel == 1)
                    {
                        Is_new = true;
                    }
                    experiencePoints = 1;
                    maxExperiencePoints = (itemLevel) * 2;
                }
                break;
            case ItemRarity.Legendary:
                if (experiencePoints >= maxExperiencePoints)
                {
                    itemLevel++;
                    if (itemLevel == 1)
                    {
                        Is_new = true;
                    }
                    experiencePoints = 1;
                    maxExperiencePoints = (itemLevel);
                }
                break;
        }
    }
    /// <summary>
    /// The only public way to grow an item; it logs the state before the change.
    /// </summary>
    public void AddExperience()
    {
        Debug.Log(this.archiveData_ItemName + itemLevel +","+   experiencePoints +"," + maxExperiencePoints);
        LevelUp();
    }
}

///各个关卡的状态
///Archivedata.
[Serializable]
public class Level
{
    ///当前关卡名字
    public string levelName;
    ///本地是否解锁
    public bool isUnlocked;
    public bool Is_Lock;
    ///本地是否完成
    public bool isCompleteLevel;
    public bool show_hide;
    ///解锁下一关
    public List<string> nextLevels;

    public List<string> LastLevels;

    /// <summary>
    /// The lists are stored as passed, not copied, and isCompleteLevel starts false.
    /// </summary>
    public Level(string name, List<string> nextLevels, List<string> _LastLevels, bool isUnlocked = false,bool _is_hide = false,bool is_Lock = false)
    {
        levelName = name;
        this.isUnlocked = isUnlocked;
        this.nextLevels = nextLevels;
        LastLevels = _LastLevels;
        show_hide = _is_hide;
        Is_Lock = is_Lock;
    }
}

/// <summary>
/// 计数板 ： 所有的信息都存在这里面
/// </summary>
[Serializable]
public class ArchiveData
{
    public int value_Coin;
    public int value_Food;
    public bool CToJ;
    public bool CToW;
    public int value_Lottery;
    public bool UnFirstGame;
    public bool Have_archive;
    public bool Is_dianzhang;
    public bool iswin;
    public bool is_tip_hide;
    //存档
    public string generalName;
    /// <summary>
    /// Collections start empty, so a fresh record has no null lists.
    /// </summary>
    public List<Level> levels = new List<Level>();
    public List<ItemAttribute> itemAttributes = new List<ItemAttribute>();
    public List<ConfirmCard> confirmCards = new List<ConfirmCard>();
    public float allGameTime;
    public int allLotteryCount;
    public int allCaptureCityCount;
    public int allCostFood;
    public int Destroy_Contry_count;
}
