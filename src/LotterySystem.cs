/*
 * Runs the card-draw screen: buttons take coins from the save, draw prizes by rarity, award card
 * experience, and spawn flip-card visuals. DrawPrize raises a saved counter on each draw. When the
 * counter reaches exactly 10 or 20 the draw uses a better rarity table, and once it reaches 20 it
 * resets to 0. The five-draw path draws all prizes at once, then reveals them one by one in a
 * coroutine. A confirmation button appears after a fixed delay.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;


public class LotterySystem : MonoBehaviour
{   
    [SerializeField]
    private Text text_LotteryCount;
    [SerializeField]
    private Button button_LotteryOne;
    [SerializeField]
    private Button button_LotteryFive;
    [SerializeField]
    private Button button_LotteryFive_Tutorial;
    public GameObject Get_Card_panel;
    public GameObject Get_Card_Mask;
    [SerializeField]
    private GameObject button_Comfirmatin;


    
    /// <summary>
    /// Coin prices of a single draw and a five-draw, and the seconds between reveals in a
    /// five-draw.
    /// </summary>
    [Header("#   抽卡的花费")]
    [SerializeField]
    private int lotteryCost_One=100;
    [SerializeField]
    private int lotteryCost_Five=500;
    [SerializeField]
    private float time_FiveLotteryTimeInterval=0.5f;

    
    [Header("#   物品")]
    public List<ItemPrize> prizes;

    
    /// <summary>
    /// Resources path prefix; the item's imageID is appended to it to load the card picture.
    /// </summary>
    [SerializeField]
    private string fileAddress_Image;

        
    [SerializeField]
    private GameObject prefab_ItemCard;

    
    [SerializeField]
    private Transform  prefab_ItemCardTranformParent_Five;

    
    [SerializeField]
    private Transform  prefab_ItemCardTranformParent_Single;

    /// <summary>
    /// Names of the child objects in the card prefab that hold the picture and the experience text,
    /// used with transform.Find.
    /// </summary>
    [SerializeField]
    private string textUI_ItemImage_Name;

    [SerializeField]
    private string textUI_CurrentExperiencePoints;
   


    // 每次抽奖的概率
    [SerializeField]
    public float  common_rate = 0.49f; // 普通卡牌的概率
    [SerializeField]
    public float  rare_rate = 0.30f; // 稀有卡牌的概率
    [SerializeField]
    public float  elite_rate = 0.13f; // 精英卡牌的概率
    [SerializeField]
    public float  Legendary_rate = 0.08f; // 传奇卡牌的概率

    // 常规抽奖的概率
    private Dictionary<ItemRarity, float> rarityProbabilities = new Dictionary<ItemRarity, float>
    {
        {ItemRarity.Common, 0.49f },
        {ItemRarity.Rare, 0.30f },
        {ItemRarity.Elite, 0.13f },
        {ItemRarity.Legendary, 0.08f }
    };

    // 保底机制的奖励等级为精英和传奇卡牌
    private Dictionary<ItemRarity, float> specialRarityProbabilities = new Dictionary<ItemRarity, float>
    {
        {ItemRarity.Elite, 0.92f }, // 92% 概率
        {ItemRarity.Legendary, 0.08f } // 8% 概率
    };

    // 保底机制的奖励等级为传奇
    private Dictionary<ItemRarity, float> legendaryRarityProbabilities = new Dictionary<ItemRarity, float>
    {
        {ItemRarity.Legendary, 1.00f } // 100% 概率
    };




    private void Start()

    {
        DataUpDate();
        HandleButton();
        Initialize_LotteryItem();
        Update_Card_Count();
    }
    public Text  Get_Card_Count_txt;
    /// <summary>
    /// Shows owned/total: owned counts item entries with itemLevel of at least 1, and total counts
    /// entries whose type is not ItemType.无.
    /// </summary>
    public void Update_Card_Count()
    {   
        var poscardCount = PersistentSingleton<ArchiveDataManager>.Instance.GetData_ItemAttributeList().FindAll(i => i.itemLevel >= 1).Count;
        var allcardCount = PersistentSingleton<ArchiveDataManager>.Instance.GetData_ItemAttributeList().FindAll(i => i.type != ItemType.无).Count;

        Get_Card_Count_txt.text = poscardCount.ToString()+"/"+allcardCount.ToString();

    }
    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Refreshes the pity hint from the saved counter. A counter of 7 shows 3 draws left to the
    /// first guarantee, and 14 shows 6 left to the second. At 20 or more the text is left as it
    /// was.
    /// </summary>
    private void DataUpDate()
    {   
        // 保底机制
       var  count = PersistentSingleton<ArchiveDataManager>.Instance.GetCurrentCount_Lottery();
       
       Debug.Log(count);

        if (count < 10)
        {
            text_LotteryCount.text = "再抽" + (10 -(count )).ToString() + "次，必定获得精锐或传奇卡牌";
            return;
        }
        else if (count >= 10 && count < 20)
        {
            text_LotteryCount.text = "再抽" + (20 - (count)).ToString() + "次，必定获得传奇卡牌";
        }


    }

    private void HandleButton()
    {
        // The coin check comes before DecreaseCoin_Count, and && stops the deduction when the
        // player cannot pay. Both must succeed before the panel opens and the draw runs.
        button_LotteryOne.onClick.AddListener(() =>
        {
            if(PersistentSingleton<ArchiveDataManager>.Instance.GetCurrentCoin_Count()>=lotteryCost_One
                && PersistentSingleton<ArchiveDataManager>.Instance.DecreaseCoin_Count(lotteryCost_One))
            {
                Get_Card_panel.SetActive(true);
                Get_Card_Mask.SetActive(true);
                button_LotteryOne.gameObject.SetActive(false);
                button_LotteryFive.gameObject.SetActive(false);
                OnDrawPrize_Single();
                Update_Card_Count();
            }    

      

        });
        button_LotteryFive.onClick.AddListener(() =>
        {
            if(PersistentSingleton<ArchiveDataManager>.Instance.GetCurrentCoin_Count()>=lotteryCost_Five
                && PersistentSingleton<ArchiveDataManager>.Instance.DecreaseCoin_Count(lotteryCost_Five))
            {
                Get_Card_panel.SetActive(true);
                Get_Card_Mask.SetActive(true);
                button_LotteryOne.gameObject.SetActive(false);
                button_LotteryFive.gameObject.SetActive(false);
                OnDrawPrizes_Five();
            }

            
        });
        //* 强制必抽
        button_LotteryFive_Tutorial.onClick.AddListener(() =>
        {
            if(PersistentSingleton<ArchiveDataManager>.Instance.GetCurrentCoin_Count()>=lotteryCost_Five
                && PersistentSingleton<ArchiveDataManager>.Instance.DecreaseCoin_Count(lotteryCost_Five))
            {
                button_LotteryFive_Tutorial.gameObject.SetActive(false);
                button_LotteryOne.gameObject.SetActive(false);
                button_LotteryFive.gameObject.SetActive(false);
                OnDrawPrizes_Five();
            }

            
        });

    }
       
 
    /// <summary>
    /// Builds the prize pool from the save, taking each item's name and rarity from its archived
    /// attributes.
    /// </summary>
    private void Initialize_LotteryItem()
    {
       var itemAttributes = PersistentSingleton<ArchiveDataManager>.Instance.GetData_ItemAttributeList();

       foreach(var item in itemAttributes)
       {
        prizes.Add(new ItemPrize(item.archiveData_ItemName, item.rarity));
       }

        
    }


    // 抽奖函数
    public ItemPrize DrawPrize()
    {
        // The counter is raised before it is read, so a counter at 9 becomes 10 and this draw uses
        // the Elite/Legendary table.
        PersistentSingleton<ArchiveDataManager>.Instance.IncreaseCount_Lottery(1);
        PersistentSingleton<ArchiveDataManager>.Instance.SetData_AllLotteryCount();

        var count = PersistentSingleton<ArchiveDataManager>.Instance.GetCurrentCount_Lottery();


        // 根据抽奖次数动态调整概率
        float randomValue = Random.value;
        float cumulativeProbability = 0f;

        if (count == 10)
        {
            foreach (var rarity in specialRarityProbabilities)
            {
                cumulativeProbability += rarity.Value;
                if (randomValue <= cumulativeProbability)
                {

                    var prizesWithRarity = prizes.FindAll(prize => prize.Rarity == rarity.Key);

                    // Resetting after the pick means a counter of 20 draws from the Legendary
                    // table first and then returns to 0, so the hint restarts at 10.
                    Rest_LotteryCount();
                    DataUpDate();
                    return prizesWithRarity[Random.Range(0, prizesWithRarity.Count)];

                }
            }
        }

        else if (count == 20)
        {
            foreach (var rarity in legendaryRarityProbabilities)
            {
                cumulativeProbability += rarity.Value;
                if (randomValue <= cumulativeProbability)
                {

                    var prizesWithRarity = prizes.FindAll(prize => prize.Rarity == rarity.Key);

                    Rest_LotteryCount();
                    DataUpDate();
                    return prizesWithRarity[Random.Range(0, prizesWithRarity.Count)];

                }
            }
        }

        else
        {
            foreach (var rarity in rarityProbabilities)
            {
                cumulativeProbability += rarity.Value;
                if (randomValue <= cumulativeProbability)
                {
                    var prizesWithRarity = prizes.FindAll(prize => prize.Rarity == rarity.Key);
                    Rest_LotteryCount();
                    DataUpDate();
                    return prizesWithRarity[Random.Range(0, prizesWithRarity.Count)];

                }
            }
        }



        // Reached only when no table entry covers the random value.
        return null;
    }

    // 批量抽奖
    public List<ItemPrize> DrawPrizes(int count)
    {
        List<ItemPrize> drawnPrizes = new List<ItemPrize>();
        for (int i = 0; i < count; i++)
        {
            drawnPrizes.Add(DrawPrize());
        }
        return drawnPrizes;
    }

    // 单词抽卡时调用
    public void OnDrawPrize_Single()
    {
        // Experience is added before the card is spawned, so the experience text on the card
        // already includes this draw.
        ItemPrize itemPrize = DrawPrize();
        PersistentSingleton<ArchiveDataManager>.Instance.AddExperienceToItem(itemPrize.Name, 1);
        SpawnItemCardImage_Single(itemPrize.Name,itemPrize.Rarity);


        // 在相应的UI界面展示获得物品
        StartCoroutine(SetButtonActive(0.5f));


        Debug.Log("抽到的奖品是: " + itemPrize.Name + " (" + itemPrize.Rarity + ")");
    }

    // 5次抽卡时调用
    public void OnDrawPrizes_Five()
    {
       // The confirmation button appears after 3 s, which may come before the last reveal when the
       // interval is long.
       StartCoroutine(DrawPrizesWithDelay(5, time_FiveLotteryTimeInterval));
        StartCoroutine(SetButtonActive(3f));
    }


    /// <summary>
    /// All prizes are drawn before the first reveal, so the coins and counter are settled at once.
    /// Experience, the card visual and the owned count are then applied one prize at a time, with
    /// delay seconds between them.
    /// </summary>
    private IEnumerator DrawPrizesWithDelay(int count, float delay)
    {
        List<ItemPrize> drawnPrizes = DrawPrizes(count);
        for (int i = 0; i < drawnPrizes.Count; i++)
        {
            ItemPrize itemPrize = drawnPrizes[i];
            
            AddExperienceToItem(itemPrize.Name);
            SpawnItemCardImage_Five(itemPrize.Name,itemPrize.Rarity,i);


            Debug.Log("抽到的奖品是: " + itemPrize.Name + " (" + itemPrize.Rarity + ")");

            Update_Card_Count();

            // 添加延时
            yield return new WaitForSeconds(delay);
        }
    }

    // 用于连抽 重置20连抽次数
    private void Rest_LotteryCount()
    {
        int currentCount = PersistentSingleton<ArchiveDataManager>.Instance.GetCurrentCount_Lottery();
        if (currentCount >=20)
        {
            PersistentSingleton<ArchiveDataManager>.Instance.SaveCount_Lottery(0);

        }
    }

    // 抽卡时调用 奖励卡片一定的经验
    void AddExperienceToItem(string itemName)
    {
        PersistentSingleton<ArchiveDataManager>.Instance.AddExperienceToItem(itemName, 1);
    }


    private void SpawnItemCardImage_Five(string itemCardName,ItemRarity rarity,int  orderIndex)
    {
        GameObject card_ItemCard =Instantiate(prefab_ItemCard, prefab_ItemCardTranformParent_Five);

        CardFlip card = card_ItemCard.GetComponent<CardFlip>() ;
        // Later cards wait longer before flipping: 5 × the interval plus twice the flip duration
        // per index. With an interval of 0.5 and a duration of 0.25, card 2 waits 2.5 + 1 = 3.5 s.
        card.time_Waiting = 5 * time_FiveLotteryTimeInterval +  orderIndex*(card.duration*2);
        card.rarity = rarity;
        card.cardName = itemCardName;
        SetStoreItemData(card_ItemCard,itemCardName);
       

    }

    private void SpawnItemCardImage_Single(string itemCardName, ItemRarity rarity)
    {

        GameObject  card_ItemCard = Instantiate(prefab_ItemCard, prefab_ItemCardTranformParent_Single);
        CardFlip card = card_ItemCard.GetComponent<CardFlip>();
        card.rarity = rarity;
        card.cardName = itemCardName;
        SetStoreItemData(card_ItemCard, itemCardName);


    }

    // 设置卡片图标和当前的经验值
    private void SetStoreItemData(GameObject pfeab_ItemCard, string itemCardName)
    {
        // 图片
        Image itemImage = pfeab_ItemCard.transform.Find(textUI_ItemImage_Name).GetComponent<Image>();

        // 卡片经验值
        Text cardExperiencePoints = pfeab_ItemCard.transform.Find(textUI_CurrentExperiencePoints).GetComponent<Text>();


        // 加载对应名称的图片
        itemImage.sprite = Resources.Load<Sprite>(fileAddress_Image+ PersistentSingleton<ArchiveDataManager>.Instance.GetItemAttributeByName(itemCardName).imageID.ToString());

        // 修改卡片显示的经验值
        if(PersistentSingleton<ArchiveDataManager>.Instance.GetItemAttributeByName(itemCardName).itemLevel<3)
        {
            cardExperiencePoints.text = PersistentSingleton<ArchiveDataManager>.Instance.GetItemAttributeByName(itemCardName).experiencePoints.ToString()+"/"+PersistentSingleton<ArchiveDataManager>.Instance.GetItemAttributeByName(itemCardName).maxExperiencePoints.ToString();

        }
        else
        {
            cardExperiencePoints.text = "已经满级";
            PersistentSingleton<ArchiveDataManager>.Instance.IncreaseCoin_Count(50);
        }
        




    }


    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount stays the same during the loops
    /// and indexing by i reaches every child.
    /// </summary>
    public void RemoveAllChildren()
    {

        for(int  i = 0; i < prefab_ItemCardTranformParent_Single.childCount; i++)
        {
            Destroy(prefab_ItemCardTranformParent_Single.GetChild(i).gameObject);

        }

      
        for (int i = 0; i < prefab_ItemCardTranformParent_Five.childCount; i++)
        {
            Destroy(prefab_ItemCardTranformParent_Five.GetChild(i).gameObject);

        }
    }

    /// <summary>
    /// Shows the confirmation button after the given delay: 0.5 s for a single draw and 3 s for a
    /// five-draw.
    /// </summary>
    private IEnumerator SetButtonActive( float time)
    {
        yield return new WaitForSeconds(time);
        
        button_Comfirmatin.gameObject.SetActive(true);
    }
}
