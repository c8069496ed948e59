/*
 * Keeps the player's saved progress in one JSON archive and exposes it through small get and set
 * methods. Nothing is cached: most accessors call LoadData, which reads the file again and, when
 * it is missing or unreadable, first writes a default archive; setters then change one field and
 * write the whole object back through SaveData. Awake loads once so that a default file exists
 * before OnEnable merges the inspector card asset into the archive's card list. Level progress is
 * a fixed graph built by Initialize_LevelData. CompleteLevel unlocks the follow-on levels, and
 * complit_last_level locks earlier levels that were never completed. Objects returned by getters
 * are freshly parsed copies, so editing them changes nothing on disk.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArchiveDataManager : PersistentSingleton<ArchiveDataManager>
{
    /// <summary>
    /// ArchiveSystem resolves this name under Application.persistentDataPath, and every read, write
    /// and delete in this class goes through it.
    /// </summary>
    const string saveFileName_Value = "ArchiveData.json";
    [Header("#        设置卡牌属性")]
    [SerializeField] private ItemAttributes itemAttributeList; // 用于存储所有物品属性的列表
    public List<ItemAttribute> itemAttributes = new List<ItemAttribute>();

    protected override void Awake()
    {
        // Registers the singleton and keeps it across scene loads before the archive is touched.
        base.Awake();
        // The result is discarded; the call only ensures that a default archive is written when
        // none exists yet.
        LoadData();
    }
    private void OnEnable()
    {
        // Runs after Awake, so the archive file exists by now; each asset card whose name is not
        // yet saved is appended, and every addition costs one load and one save.
        Initializre_ItemAttribute();
    }
    void Start()
    {
    }

    private void SaveData(ArchiveData data)
    {
        ArchiveSystem.Save(saveFileName_Value, data);
    }

    private ArchiveData LoadData()
    {
        ArchiveData data = ArchiveSystem.Load<ArchiveData>(saveFileName_Value);
        // Load returns null both for a missing file and for any read or parse failure, so either
        // case is replaced by a new archive with 500 coins, 1000 food, Have_archive false and a
        // fresh level graph, written to disk before it is returned.
        if (data == null)
        {
            data = new ArchiveData();
            data.value_Coin = 500;//default
            data.value_Food = 1000;//default
            data.Have_archive = false;
            Initialize_LevelData(data);
            SaveData(data);
        }
        return data;
    }




    /// <summary>
    /// 删除存档
    /// </summary>
    public void DeletJosnData()
    {
        // After the file is removed, the first LoadData inside Initializre_ItemAttribute writes a
        // default archive and the asset cards are added to it; the LoadData that follows recreates
        // the file only when no card asset is assigned.
        ArchiveSystem.DeleteSaveFile(saveFileName_Value);
        Initializre_ItemAttribute();
        LoadData();
    }
    /// <summary>
    /// 以下为各种数据设置
    /// </summary>
    /// <returns></returns>
    public bool get_is_hideTip()
    {
        return LoadData().is_tip_hide;
    }
    public void set_is_hideTip(bool value)
    {
        ArchiveData data = LoadData();
        data.is_tip_hide = value;
        SaveData(data);
    }
    public bool get_iswine()
    {
        return LoadData().iswin;
    }
    public void set_iswine(bool value)
    {
        ArchiveData data = LoadData();
        data.iswin = value;
        SaveData(data);
    }
    /// <summary>
    /// 摧毁次数
    /// </summary>
    public void Add_Count_count()
    {
        ArchiveData data = LoadData();
        data.Destroy_Contry_count++;
        SaveData(data);
    }
    public int get_Count_count()
    {
        return LoadData().Destroy_Contry_count;
    }

    /// <summary>
    /// 末存档判断
    /// </summary>
    /// <returns></returns>
    public bool HaveJosnData()
    {
        // Reads through ArchiveSystem directly instead of LoadData, so a missing file yields false
        // and nothing is written; after Awake has run, a default file normally exists already.
        return ArchiveSystem.Load<ArchiveData>(saveFileName_Value) != null;
    }

    public bool Get_Havearchi()
    {
        return LoadData().Have_archive;
    }
    public bool Set_dianzhang()
    {
        ArchiveData data = LoadData();
        // One-time reward: the first call sets the flag, adds 1000 coins (500 becomes 1500) and
        // returns true; later calls change nothing and return false.
        if (!data.Is_dianzhang)
        {
            data.Is_dianzhang = true;
            data.value_Coin += 1000;
            SaveData(data);
            return true;
        }
        else
        {
            return false;
        }

    }
    public bool get_dianzhang()
    {
        return LoadData().Is_dianzhang;
    }
    public bool get_ctoj()
    {

        return LoadData().CToJ;
    }
    public bool get_ctow()
    {

        return LoadData().CToW;
    }
    public void set_ctoj()
    {
        ArchiveData data = LoadData();
        data.CToJ = true;
        Debug.Log("ctoj");
        SaveData(data);
    }
    public void set_ctow()
    {
        ArchiveData data = LoadData();
        data.CToW = true;
        SaveData(data);
    }
    public void set_Havearchi(bool isnew)
    {
        ArchiveData data = LoadData();
        data.Have_archive = isnew;
        SaveData(data);
    }
    public void SetBool_FristGame(bool isnew)
    {
        ArchiveData data = LoadData();
        data.UnFirstGame = isnew;
        SaveData(data);
    }
    public bool GetBool_FristGame()
    {
        ArchiveData data = LoadData();
        return data.UnFirstGame;
    }


    /// <summary>
    /// 重置，清除存档
    /// </summary>
    public void clear_Game_data(bool Clear_Card_data)
    {
        ArchiveData data = LoadData();
        foreach (var level in data.levels)
        {
            level.isUnlocked = true;
            level.isCompleteLevel = false;
        }
        // Replaces the level list with the starting graph, which drops all completion, unlock and
        // lock state.
        Initialize_LevelData(data);
        data.value_Lottery = 0;
        data.allCostFood = 0;
        data.allGameTime = 0.0f;
        data.allCaptureCityCount = 0;
        data.allLotteryCount = 0;
        data.confirmCards.Clear();
        data.CToJ = false;
        data.CToW = false;
        // Also clears the live selection held by DataManager, which must already exist; otherwise
        // a later SaveConfirmCards would write the old cards and general back.
        PersistentSingleton<DataManager>.Instance.confirmCards.Clear();
        PersistentSingleton<DataManager>.Instance.name_Generals = "";
        data.generalName = "";
        data.value_Food = 1000;//default
        data.value_Coin = 500;//default
        data.Have_archive = false;
        // Card attributes are wiped only on request, and the next Initializre_ItemAttribute call
        // refills the list from the asset. Fields not touched here, such as iswin, is_tip_hide,
        // Is_dianzhang, UnFirstGame and Destroy_Contry_count, keep their saved values.
        if (Clear_Card_data)
        {
            data.itemAttributes.Clear();
        }
        SaveData(data);
    }

    // Coin count related methods
    public void SaveCount_Coin(int coinCount)
    {
        ArchiveData data = LoadData();
        data.value_Coin = coinCount;
        SaveData(data);

    }

    public int LoadCount_Coin()
    {
        ArchiveData data = LoadData();
        return data.value_Coin;
    }

    public int GetCurrentCoin_Count()
    {
        return LoadCount_Coin();
    }

    public void IncreaseCoin_Count(int amount)
    {
        // Goes through LoadCount_Coin and SaveCount_Coin, so each change parses the file twice.
        int currentCoins = LoadCount_Coin();
        currentCoins += amount;
        SaveCount_Coin(currentCoins);
    }

    public bool DecreaseCoin_Count(int amount)
    {
        int currentCoins = LoadCount_Coin();
        // Refuses instead of clamping: with 300 coins, a cost of 500 returns false and leaves 300
        // saved, while a cost of 200 saves 100 and returns true.
        if (currentCoins - amount < 0)
        {
            return false;
        }
        currentCoins = Mathf.Max(0, currentCoins - amount); // Ensuring the coins don't go below zero.
        SaveCount_Coin(currentCoins);
        return true;
    }

    // Food count related methods
    public void SaveCount_Food(int foodCount)
    {
        ArchiveData data = LoadData();
        data.value_Food = foodCount;
        SaveData(data);
    }

    public int LoadCount_Food()
    {
        ArchiveData data = LoadData();
        return data.value_Food;
    }

    public int GetCurrentCount_Food()
    {
        return LoadCount_Food();
    }

    public void IncreaseCount_Food(int amount)
    {
        int currentFood = LoadCount_Food();
        currentFood += amount;
        SaveCount_Food(currentFood);
    }

    public void DecreaseCount_Food(int amount)
    {
        int currentFood = LoadCount_Food();
        // Unlike coins, food clamps silently: 200 food minus 500 saves 0, and the caller gets no
        // signal.
        currentFood = Mathf.Max(0, currentFood - amount);
        SaveCount_Food(currentFood);
    }


    // Lottery count related methods
    public void SaveCount_Lottery(int lotteryCount)
    {
        ArchiveData data = LoadData();
        data.value_Lottery = lotteryCount;
        SaveData(data);
    }

    public int LoadCount_Lottery()
    {
        ArchiveData data = LoadData();
        return data.value_Lottery;
    }

    public int GetCurrentCount_Lottery()
    {
        return LoadCount_Lottery();
    }

    public void IncreaseCount_Lottery(int amount)
    {
        int currentLottery = LoadCount_Lottery();
        currentLottery += amount;
        SaveCount_Lottery(currentLottery);
    }

    public void DecreaseCount_Lottery(int amount)
    {
        int currentLottery = LoadCount_Lottery();
        // Uses the same clamp as food, so the saved count never drops below zero.
        currentLottery = Mathf.Max(0, currentLottery - amount);
        SaveCount_Lottery(currentLottery);
    }

    /// <summary>
    /// 添加测试卡牌属性数据
    /// </summary>
    public void Initializre_ItemAttribute()
    {
        if (itemAttributeList != null)
        {
            // Add_ItemAttribute matches on archiveData_ItemName and skips names already saved, so
            // repeating this on every enable adds only new asset cards and leaves the level,
            // experience and Is_new of existing ones untouched.
            foreach (ItemAttribute item in itemAttributeList.ItemAttributeList)
            {
                Add_ItemAttribute(item.imageID, item.archiveData_ItemName, item.rarity, item.type, item.itemLevel, item.maxExperiencePoints
                    , item.cd, item.spawnCount, item.cost, item.health, item.attack_CD, item.attck_Damage, item.attack_Range, item.moveSpeed
                    , item.atk_mod, item.describe, item.skill_Name, item.skill_Description, item.pSkill_Name, item.pSkill_Description, item.string_GengYv, item.Is_new);
            }
        }
        else
        {
            Debug.LogError("ItemAttributes is not assigned in the inspector");
        }

    }

    public void Add_ItemAttribute(int imageID, string itemName, ItemRarity rarity, ItemType type, int level,
        int maxexprite, int cd, int spawnCount, int cost, Card_Health health, Card_AttcakCD attack_CD, 
        Card_AttckDamage attck_Damage, Card_AttckRange attack_Range, Card_MoveSpeed moveSpeed, Card_atk_mod card_Atk_Mod, string describe,
        string skill_Name, string skill_Description, string pSkill_Name, string pSkill_Description, string string_GengYv, bool is_New)
    {
        ArchiveData data = LoadData();
        // The match is by name only, and the first matching entry wins.
        var existingItemData = data.itemAttributes.Find(x => x.archiveData_ItemName == itemName);

        // An existing entry is left as it is and nothing is written; only a new card triggers a
        // save.
        if (existingItemData == null)
        {
            data.itemAttributes.Add(new ItemAttribute
            {
                imageID = imageID,
                archiveData_ItemName = itemName,

                rarity = rarity,
                type = type,
                itemLevel = level,
                maxExperiencePoints = maxexprite,
                cd = cd,
                spawnCount = spawnCount,
                cost = cost,
                health = health,
                attack_CD = attack_CD,
                attck_Damage = attck_Damage,
                attack_Range = attack_Range,
                moveSpeed = moveSpeed,
                atk_mod = card_Atk_Mod,
                describe = describe,
                skill_Name = skill_Name,
                skill_Description = skill_Description,
                pSkill_Name = pSkill_Name,
                pSkill_Description = pSkill_Description,
                string_GengYv = string_GengYv,
                Is_new = is_New
            });

            SaveData(data);
        }

    }

    public void AddExperienceToItem(string itemName, int points)
    {
        ArchiveData data = LoadData();
        var itemData = data.itemAttributes.Find(x => x.archiveData_ItemName == itemName);
        // An unknown name leaves the archive untouched; for a known name the file is still saved
        // when points is zero or negative and the loop does nothing.
        if (itemData != null)
        {
            // One AddExperience call a point.
            for (int i = 0; i < points; i++)
                itemData.AddExperience();
            SaveData(data);
        }
    }

    public ItemAttribute GetItemAttributeByName(string itemName)
    {
        ArchiveData data = LoadData();
        // Returns a freshly parsed object, so changes made to it are saved only if another method
        // writes them.
        return data.itemAttributes.Find(x => x.archiveData_ItemName == itemName);
    }

    /// <summary>
    /// 设置卡牌为老卡
    /// </summary>
    /// <param name="itemName"></param>
    public void Set_ItemAttribute_new(string itemName)
    {
        ArchiveData data = LoadData();


        // The name must exist in the archive, because the Find result is used directly; setting
        // Is_new to false marks the card as seen.
        data.itemAttributes.Find(x => x.archiveData_ItemName == itemName).Is_new = false;

        SaveData(data);
    }

    public List<ItemAttribute> GetData_ItemAttributeList()
    {

        return LoadData().itemAttributes;
    }

    #region 关卡相关内容
    private void Initialize_LevelData(ArchiveData data)
    {
        // Builds the fixed campaign graph. Each entry gives a name, two name lists and three
        // flags, and only 武都, 陈仓故道 and 褒斜道 pass true as the first flag. Links are mirrored: 武都
        // names 祁山 and 武都_村落 in its first list, and both of them name 武都 in their second.
        List<Level> levels = new List<Level>();
        levels.Add(new Level("武都", new List<string> { "祁山", "武都_村落" }, new List<string>(), true, false, false));
        levels.Add(new Level("武都_村落", new List<string>(), new List<string> { "武都" }, false, false, false));
        levels.Add(new Level("祁山", new List<string> { "上邽" }, new List<string> { "武都", "武都_村落" }, false, false, false));
        levels.Add(new Level("上邽", new List<string> { "街亭", "上邽_村落" }, new List<string> { "祁山" }, false, false, false));
        levels.Add(new Level("上邽_村落", new List<string>(), new List<string> { "上邽" }, false, false, false));
        levels.Add(new Level("阴平", new List<string>(), new List<string>(), false, false, false));
        levels.Add(new Level("陈仓故道", new List<string> { "散关", "陈仓故道_村落" }, new List<string>(), true, false, false));
        levels.Add(new Level("陈仓故道_村落", new List<string>(), new List<string> { "陈仓故道" }, false, false, false));
        levels.Add(new Level("散关", new List<string> { "陈仓" }, new List<string> { "陈仓故道", "陈仓故道_村落" }, false, false, false));
        levels.Add(new Level("陈仓", new List<string> { "郿城", "陈仓_村落" }, new List<string> { "散关" }, false, false, false));
        levels.Add(new Level("陈仓_村落", new List<string>(), new List<string> { "陈仓" }, false, false, false));
        levels.Add(new Level("褒斜道", new List<string> { "五丈原", "褒斜道_村落" }, new List<string>(), true, false, false));
        levels.Add(new Level("褒斜道_村落", new List<string>(), new List<string> { "褒斜道" }, false, false, false));
        levels.Add(new Level("五丈原", new List<string> { "郿城" }, new List<string> { "褒斜道_村落", "褒斜道" }, false, false, false));

        levels.Add(new Level("街亭", new List<string> { "安定" }, new List<string> { "上邽_村落", "上邽" }, false, false, false));
        levels.Add(new Level("安定", new List<string> { "长安", "安定_村落" }, new List<string> { "街亭" }, false, false, false));
        levels.Add(new Level("安定_村落", new List<string>(), new List<string> { "安定" }, false, false, false));
        levels.Add(new Level("郿城", new List<string> { "长安" }, new List<string> { "陈仓_村落", "陈仓", "五丈原" }, false, false, false));
        levels.Add(new Level("长安", new List<string>(), new List<string>(), false, false, false));

        // Assigns a new list, so any level state previously held on data is discarded.
        data.levels = levels;
    }


    public void CompleteLevel(string levelName)
    {
        ArchiveData data = LoadData();
        // An unknown name is ignored and nothing is saved.
        Level level = data.levels.Find(x => x.levelName == levelName);
        if (level != null)
        {
            // The finished level is marked complete and no longer unlocked, and each follow-on
            // level that is not yet complete becomes unlocked.
            level.isUnlocked = false;
            level.isCompleteLevel = true;
            foreach (string nextLevel in level.nextLevels)
            {
                Level nextLevelData = data.levels.Find(x => x.levelName == nextLevel);
                if (nextLevelData != null && !nextLevelData.isCompleteLevel)
                {
                    nextLevelData.isUnlocked = true;
                }
            }
            // Runs before the save, so the locks it sets on earlier levels go into the same write.
            complit_last_level(levelName, data.levels);
            SaveData(data);
        }
    }

    /// <summary>
    /// Walks backwards from levelName through LastLevels. Each earlier level that is not completed
    /// gets Is_Lock and is walked the same way, while a completed level ends the walk on its
    /// branch. For example, if a level lists A and B and only A is complete, B is locked and B's
    /// own earlier levels are checked next. The walk only edits the list passed in, and
    /// CompleteLevel saves it.
    /// </summary>
    public void complit_last_level(string levelName, List<Level> levels)
    {
        Level level = levels.Find(x => x.levelName == levelName);
        if (level.LastLevels.Count < 1)//判断是否为起始地
        {
            return;
        }
        else
        {
            foreach (string name in level.LastLevels)
            {
                Level last_level = levels.Find(x => x.levelName == name);
                Debug.Log(levelName + "，complite");
                if (!last_level.isCompleteLevel)
                {
                    last_level.Is_Lock = true;
                    complit_last_level(name,levels);
                }

            }

        }

    }
    public void Show_Level(string levelName)
    {
        Debug.Log(levelName);
        ArchiveData data = LoadData();
        // Reveals the named level and turns off the guide tip in a single write.
        data.levels.Find(x => x.levelName == levelName).show_hide = true; //show隐藏关卡
        data.is_tip_hide = true;//取消显示引导
        SaveData(data);
    }

    public void Unlock_level(string levelName)
    {
        ArchiveData data = LoadData();
        // Sets isUnlocked only; Is_Lock and completion are left as they are.
        data.levels.Find(x => x.levelName == levelName).isUnlocked = true;

        SaveData(data);
    }

    public void lock_Level(string levelName)
    {
        ArchiveData data = LoadData();
        // Sets Is_Lock only; isUnlocked is not cleared.
        data.levels.Find(x => x.levelName == levelName).Is_Lock = true;

        SaveData(data);
    }
    public void Clear_Level()
    {
        ArchiveData data = LoadData();

        foreach (var level in data.levels)
        {
            level.isUnlocked = true;
            level.isCompleteLevel = false;
        }
        // Resets the level graph to its starting state without touching coins, food, cards or
        // statistics.
        Initialize_LevelData(data);
        SaveData(data);
    }

    public Level GetLevelDataByName(string itemName)
    {
        ArchiveData data = LoadData();
        return data.levels.Find(x => x.levelName == itemName);
    }


    /// <summary>
    /// 获取关卡信息
    /// </summary>
    public List<Level> GetLevels()
    {
        ArchiveData data = LoadData();
        return data.levels;
    }
    #endregion

    /// <summary>
    /// 采用将卡牌列表存为数据信息
    /// </summary>
    /// <param name="confirmCards"></param>
    public void SetData_ConfirmCardList(List<ConfirmCard> confirmCards)
    {
        ArchiveData data = LoadData();
        // Stores the caller's list and writes it at once; later edits to that list are saved only
        // when this is called again.
        data.confirmCards = confirmCards;

        SaveData(data);
    }
    /// <summary>
    /// 获取卡牌列表
    /// </summary>
    /// <returns></returns>
    public List<ConfirmCard> GetData_ConfirmCardList()
    {
        ArchiveData data = LoadData();
        return data.confirmCards;
    }
    /// <summary>
    /// 设置副将数据信息
    /// </summary>
    /// <param name="GeneralName"></param>
    public void SetData_GeneralName(string GeneralName)
    {
        ArchiveData data = LoadData();
        data.generalName = GeneralName;
        SaveData(data);
    }
    /// <summary>
    /// 获取副将名字
    /// </summary>
    /// <returns></returns>
    public string GetData_GeneralName()
    {
        ArchiveData data = LoadData();
        return data.generalName;
    }

    #region 统计数据
    /// <summary>
    /// 总游戏时间
    /// </summary>
    /// <param name="gameTime"></param>
    public void SetData_AllGameTime(float gameTime)
    {
        ArchiveData data = LoadData();
        // Adds to the total rather than replacing it: a stored 120 plus 30 saves 150.
        data.allGameTime += gameTime;
        SaveData(data);
    }
    public float GetData_AllGameTime()
    {
        ArchiveData data = LoadData();
        return data.allGameTime;
    }
    /// <summary>
    /// 已消耗总粮草
    /// </summary>
    /// <param name="costFood"></param>
    public void SetData_AllCostFood(int costFood)
    {
        ArchiveData data = LoadData();
        // Also accumulates, so callers pass only the food spent since their last call.
        data.allCostFood += costFood;
        SaveData(data);
    }
    public int GetData_AllCostFood()
    {
        ArchiveData data = LoadData();
        return data.allCostFood;
    }

    /// <summary>
    /// 占领 城镇/关隘/险道 数量
    /// </summary>
    public void SetData_AllcaptureCityCount()
    {
        ArchiveData data = LoadData();
        // Each call counts one capture.
        data.allCaptureCityCount += 1;
        SaveData(data);
    }
    public void ClearData_AllcaptureCityCount()
    {
        ArchiveData data = LoadData();
        data.allCaptureCityCount = 0;
        SaveData(data);
    }
    public int GetData_AllcaptureCityCount()
    {
        ArchiveData data = LoadData();
        return data.allCaptureCityCount;
    }

    /// <summary>
    /// 抽卡次数
    /// </summary>
    public void SetData_AllLotteryCount()
    {
        ArchiveData data = LoadData();
        data.allLotteryCount += 1;
        SaveData(data);
    }
    public void ClearData_AllLotteryCount()
    {
        ArchiveData data = LoadData();
        data.allLotteryCount = 0;
        SaveData(data);
    }
    public int GetData_AllLotteryCount()
    {
        ArchiveData data = LoadData();
        return data.allLotteryCount;
    }
    #endregion
}
