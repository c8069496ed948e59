/*
 * Holds game choices in memory between scenes: the chosen general, up to six confirmed cards, the
 * selected level and the audio volumes. It also checks level entry costs against the food saved in
 * the archive. At Start it copies the saved card list and general name from ArchiveDataManager,
 * and changes stay in memory until SaveConfirmCards writes both back. ConfirmCard is the
 * serializable record kept in that list and in the archive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ConfirmCard
{
    public ItemType CardType;
    public string Name;
    public int Level;//等级
    public int ImageID; //ID
    public ItemRarity Rarity; //稀有度
    // Constructor
    public ConfirmCard(ItemType cardType, string name, int level, int imageID, ItemRarity rarity)
    {
        CardType = cardType;
        Name = name;
        Level = level;
        ImageID = imageID;
        Rarity = rarity;
    }

}

public class DataManager : PersistentSingleton<DataManager>
{
    [Header("#     已确认的副将")]
    public string name_Generals;

    public Commander_name commander_name;

    /// <summary>
    /// Maps general names to enum values. It is built in Start, so GetCommanderName works only
    /// after Start has run.
    /// </summary>
    private Dictionary<string, Commander_name> nameMapping;

    [Header("#     已确认的卡牌")]
    public List<ConfirmCard> confirmCards = new List<ConfirmCard>();
    public int maxConfirmCards = 6; // The maximum number of ConfirmCards allowed


    [Header("#     选择的关卡")]
    public string name_Level;

    [Header("#     音乐的音量")]
    public float volume_BGM;
    public float volume_SFX;

    public Room_Data room_Data;

    protected override void Awake()
    {
        base.Awake();
    }

    private void Start()
    {
        nameMapping = new Dictionary<string, Commander_name>
        {
            { "马超", Commander_name.马超 },
            { "甘宁", Commander_name.甘宁 },
            { "郭嘉", Commander_name.郭嘉 },
            { "邓艾", Commander_name.邓艾 },
            { "黄月英", Commander_name.黄月英 },
            { "蔡文姬", Commander_name.蔡文姬 },
        };

        // ArchiveDataManager must already exist; the list received here is a freshly parsed copy,
        // which this manager owns from now on.
        confirmCards = PersistentSingleton<ArchiveDataManager>.Instance.GetData_ConfirmCardList();
        name_Generals = PersistentSingleton<ArchiveDataManager>.Instance.GetData_GeneralName();
    }
    /// <summary>
    /// 卡池相关
    /// </summary>
    public void AddConfirmCard(ConfirmCard card)
    {
        // Check if adding the card would exceed the limit
        if (confirmCards.Count >= maxConfirmCards)
        {
            // The limit is checked before duplicates, so at six cards even a new name is rejected
            // with only a warning.
            Debug.LogWarning("Cannot add more ConfirmCards, the limit is reached.");
            return; // Stop the method execution as we've reached the limit
        }

        // Check for duplicates
        if (!ContainsConfirmCard(card.Name))
        {
            // Names stay unique within the list; a second card with the same name is refused.
            confirmCards.Add(card);
        }
        else
        {
            Debug.LogWarning("ConfirmCard with the same name already exists.");
        }
    }

    public bool ContainsConfirmCard(string name)
    {
        foreach (ConfirmCard card in confirmCards)
        {
            if (card.Name == name)
            {
                return true; // The card with the given name is found.
            }
        }
        return false; // No card with the given name is found.
    }

    public void RemoveConfirmCardByName(string name)
    {
        ConfirmCard card = confirmCards.Find(c => c.Name == name);
        if (card != null)
        {
            confirmCards.Remove(card);
            Debug.Log("ConfirmCard with name " + name + " removed.");
        }
        else
        {
            Debug.LogWarning("No ConfirmCard with name " + name + " found.");
        }
    }

    public ConfirmCard GetConfirmCardByName(string name)
    {
        return confirmCards.Find(card => card.Name == name);
    }
    public void DeletConfirmCards()
    {
        // An empty string, as clear_Game_data uses, so GetCommanderName falls back.
        name_Generals = "";
        confirmCards.Clear();
    }
    public void SaveConfirmCards()
    {
        PersistentSingleton<ArchiveDataManager>.Instance.SetData_GeneralName(name_Generals);
        PersistentSingleton<ArchiveDataManager>.Instance.SetData_ConfirmCardList(confirmCards);
    }

    public Commander_name GetCommanderName()
    {
        // Any name that is not one of the six keys stores enum value 0 in commander_name and
        // returns it.
        if (nameMapping.TryGetValue(name_Generals, out Commander_name commanderNameEnum))
        {
            commander_name = commanderNameEnum;
            return commander_name;
        }
        else
        {
            return commander_name = 0;
        }
    }

    public List<ConfirmCard> GetCardList()
    {
        // Returns the live list, so the caller's edits change this manager's selection directly.
        return confirmCards;
    }

    /// <summary>
    /// 音量相关
    /// </summary>
    public float GetVolume_BGM()
    {
        // Volumes live only in these fields; AudioManager reads them when it starts and each time
        // a BGM track is played.
        return volume_BGM;
    }
    public void SetVolume_BGM(float volume)
    {
        this.volume_BGM = volume;
    }

    public float GetVolume_SFX()
    {
        return volume_SFX;
    }
    public void SetVolume_SFX(float volume)
    {
        this.volume_SFX = volume;
    }

    public bool Check_enter_Level_cost(string level_name)
    {
        // All villages share one cost entry, so a name such as 上邽_村落 is looked up as 村落. The room
        // entry must exist, and the check passes when its Enter_Cost is at most the saved food: a
        // cost of 300 with 1000 food gives true.
        if (level_name.Contains("村落"))
        {
            level_name = "村落";
        }
        return room_Data.room_Info_list.Find(i => i.roomName == level_name).Enter_Cost <= PersistentSingleton<ArchiveDataManager>.Instance.GetCurrentCount_Food();
    }

    public int Get_Level_Enter_cost(string level_name)
    {
        if (level_name.Contains("村落"))
        {
            // Uses the same village mapping as Check_enter_Level_cost.
            level_name = "村落";
        }
        return room_Data.room_Info_list.Find(i => i.roomName == level_name).Enter_Cost;
    }
}
