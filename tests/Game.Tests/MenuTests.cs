/*
 * Tests the save file, the title screen and the main menu. Each fact boots TestHost on a temporary
 * save directory, usually enters the menu with StartScene.SwitchScene, presses buttons found by
 * path under the Canvas root, and reads back texts, active flags and the save through
 * ArchiveDataManager. Some facts edit ArchiveData.json through ArchiveSystem before a panel opens,
 * so the menu reads the changed file. Booting again on the same directory checks what persists
 * between runs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The save, the title screen and the main menu, played through the host and the menu's buttons.</summary>
public class MenuTests
{
    /// <summary>
    /// Read again on every use, so after a reboot these return the new instances.
    /// </summary>
    static ArchiveDataManager Save => ArchiveDataManager.Instance;
    static DataManager Data => DataManager.Instance;

    /// <summary>A fresh save (or the given one), continued to the main menu.</summary>
    static string Menu(string save = null)
    {
        // Each call without a path gets its own temporary save, so facts share no state; the
        // returned path lets a fact boot onto the same save later.
        save ??= Directory.CreateTempSubdirectory("game").FullName;
        TestHost.Boot(save);
        TestHost.Run("call StartScene.SwitchScene", "wait 0.1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        return save;
    }

    static GameObject Go(string path) =>
        Engine.SceneRoots.First(r => r.name == "Canvas").transform.Find(path).gameObject;

    static T Get<T>(string path) => Go(path).GetComponent<T>();

    /// <summary>A tap on an active button, then a frame.</summary>
    static void Click(string path)
    {
        var b = Get<Button>(path);
        // Checked first because the stub Button does nothing when inactive, so the click would
        // otherwise pass without effect.
        Assert.True(b.isActiveAndEnabled, path + " is not clickable");
        // Null is passed as the event data, which the stub Button never reads.
        b.OnPointerClick(null);
        // One frame so the handlers' effects are visible to the caller's asserts.
        Engine.Step();
    }

    static string Text(string path) => Get<Text>(path).text;

    [Fact]
    public void FirstStartWritesDefaultSaveThatPersists()
    {
        var save = Directory.CreateTempSubdirectory("game").FullName;
        TestHost.Boot(save);
        // Booting on an empty directory writes the default save file at once.
        Assert.True(File.Exists(Path.Combine(save, "ArchiveData.json")));
        Assert.Equal((500, 1000), (Save.GetCurrentCoin_Count(), Save.GetCurrentCount_Food()));
        Assert.Equal(19, Save.GetLevels().Count);
        Assert.Equal(41, Save.GetData_ItemAttributeList().Count);
        Save.IncreaseCoin_Count(7);
        Save.CompleteLevel("武都");
        // Booting on the same directory reloads the file: 500 + 7 = 507 coins, and 武都 is still
        // complete.
        TestHost.Boot(save);
        Assert.Equal(507, Save.GetCurrentCoin_Count());
        Assert.True(Save.GetLevelDataByName("武都").isCompleteLevel);

        // A save that cannot be written is not taken for saved.
        Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(save, "blocked", "ArchiveData.json")).Parent.FullName;
        Assert.ThrowsAny<System.Exception>(() => ArchiveSystem.Save("ArchiveData.json", new ArchiveData()));
    }

    [Fact]
    public void TitleScreen()
    {
        var save = Directory.CreateTempSubdirectory("game").FullName;
        TestHost.Boot(save);
        TestHost.Run("wait 0.1");
        var title = (StartScene)Object.FindAnyObjectByType(typeof(StartScene));
        Assert.Equal(Application.productName + "_" + Application.version, Text("text_Vesion"));
        // A fresh save has no game to continue, so only the new-game image is shown.
        Assert.True(Go("image_NewGame").activeSelf);
        Assert.False(Go("image_ContinueGame").activeSelf);
        Save.IncreaseCoin_Count(100);
        // Deleting the save restores the defaults and undoes the 100 extra coins, giving 500
        // again.
        TestHost.Run("call StartScene.Open_newgame_txt", "call StartScene.DeletJosnData");
        Assert.Equal("确定开启一局新游戏", title.new_game_txt.text);
        Assert.Equal(500, Save.GetCurrentCoin_Count());
        Save.SetBool_FristGame(true);
        Save.set_Havearchi(true);
        // With both flags set, the reboot offers Continue.
        TestHost.Boot(save);
        TestHost.Run("wait 0.1");
        Assert.True(Go("image_ContinueGame").activeSelf);
        // The stub Slider fires onValueChanged on change, and the menu stores the value through
        // DataManager.
        Get<Slider>("slider_BGM").value = 0.4f;
        Assert.Equal(0.4f, Data.GetVolume_BGM());
        Click("image_ContinueGame");
        // Build index 1 is the main menu; Menu asserts its name and CampaignMap stays on this
        // index.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        TestHost.Run("call MainMenu.BackStartScene", "call StartScene.quit_game");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MainMenu()
    {
        Menu();
        Assert.Equal(("500", "1000", "500"), (Text("text_Coin"), Text("text_Food"), Text("panel_Lottery/text_Coin_Lottery")));
        // TestHost.Get reads the music source held in the AudioManager instance under audio_BGM.
        var music = (AudioSource)TestHost.Get(AudioManager.GetInstance(), "audio_BGM");
        Assert.True(music.isPlaying);
        Get<Slider>("Panel_设置/slider_BGM").value = 0.25f;
        Assert.Equal((0.25f, 0.25f), (music.volume, Data.GetVolume_BGM()));
        AudioManager.GetInstance().PlayBGM(new AudioData { volume = 1 });   // a new track keeps the user's volume
        Assert.Equal(0.25f, music.volume);

        // The tutorial: each step shows once and closes on a tap; skipping ends it for good.
        Assert.True(Go("panel_Tutorial").activeSelf);
        TestHost.Run("wait 2");
        Click("panel_Lottery/Button_关闭抽卡");
        Assert.True(Go("panel_Tutorial/panel_TutorialSeven").activeSelf);
        Assert.False(Go("panel_Lottery").activeSelf);
        Click("panel_Tutorial/panel_TutorialSeven/Button_知道了");
        Assert.False(Go("panel_Tutorial").activeSelf);
        // Reopening the lottery and calling the tutorial step again shows that a step already seen
        // does not return.
        Go("panel_Lottery").SetActive(true);
        TestHost.Run("call MainMenu.FristGameTutorial_Main");
        Assert.False(Go("panel_Tutorial").activeSelf);
        TestHost.Run("call MainMenu.FristGameTutorial_ColseCardBag");
        // A step not yet seen still opens.
        Assert.True(Go("panel_Tutorial/panel_TutorialElevne").activeSelf);
        Click("panel_Tutorial/Button_跳过教程");
        Assert.False(Go("panel_Tutorial").activeSelf);
        Click("Panel_设置/Button_返回标题");
        // Button_返回标题 leads to build index 0, the title scene, which the next step leaves again;
        // the tutorial stays closed and the 0.25 volume is kept.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        TestHost.Run("call StartScene.SwitchScene", "wait 0.1");
        Assert.False(Go("panel_Tutorial").activeSelf);
        Assert.Equal(0.25f, ((AudioSource)TestHost.Get(AudioManager.GetInstance(), "audio_BGM")).volume);
    }

    [Fact]
    public void LikeRewardPaysOnce()
    {
        Menu();
        Click("Panel_点赞/Button_三连");
        Click("Panel_点赞/Button_三连");
        // Pressed twice, the reward of 1000 is paid once: 500 + 1000 = 1500.
        Assert.Equal("1500", Text("text_Coin"));
        Assert.True(Go("Panel_点赞/Text_已点赞").activeSelf);
        Assert.False(Go("Button_点赞/Image_光").activeSelf);
    }

    [Fact]
    public void DrawPaysAddsExperienceAndRevealsOrIsRefused()
    {
        Menu();
        var before = Save.GetData_ItemAttributeList();
        Click("panel_Lottery/button_LotteryOne");
        // A draw costs 100: 500 − 100 = 400.
        Assert.Equal(400, Save.GetCurrentCoin_Count());
        var flip = Go("panel_Lottery/Card_Single").GetComponentInChildren<CardFlip>();
        var was = before.Find(i => i.archiveData_ItemName == flip.cardName);
        var now = Save.GetItemAttributeByName(flip.cardName);
        // A draw either raises the card's level or adds exactly one experience point.
        Assert.True(now.itemLevel > was.itemLevel || now.experiencePoints == was.experiencePoints + 1);
        Assert.Equal(now.itemLevel == 1 && was.itemLevel == 0, now.Is_new);
        TestHost.Run("wait 3");
        // After the three-second flip, the front face names the drawn card.
        Assert.Equal(flip.cardName, flip.transform.Find("front/text_CardName").GetComponent<Text>().text);

        Click("panel_Lottery/button_Comfirmatin");
        Assert.Equal(0, Go("panel_Lottery/Card_Single").transform.childCount);
        // 99 is one short of the 100 a draw costs, so the draw is refused: the coins stay at 99
        // and the draw count stays at the 1 from before.
        Save.SaveCount_Coin(99);
        Click("panel_Lottery/button_LotteryOne");
        Assert.Equal(99, Save.GetCurrentCoin_Count());
        Assert.Equal(1, Save.GetData_AllLotteryCount());
    }

    [Fact]
    public void CollectionAndDeck()
    {
        Menu();
        // Edits the file on disk; the card bag reads it when opened, so the changes show in the
        // tiles.
        var data = ArchiveSystem.Load<ArchiveData>("ArchiveData.json");
        data.itemAttributes[1].Is_new = true;   // 骑兵, as a level-up by a draw leaves it
        data.itemAttributes[1].itemLevel = 3;
        ArchiveSystem.Save("ArchiveData.json", data);
        Click("Button_卡包");
        var tiles = Go("CardBagSystem/Panel_卡包/Content_Soldier").GetComponentsInChildren<CardInformation>();
        Assert.Equal(17, tiles.Length);
        // The first three tiles follow this order, and on a fresh save tile 3 is not owned.
        Assert.Equal(new[] { "步兵", "骑兵", "弓兵" }, tiles.Take(3).Select(t => t.cardName));
        Assert.True(tiles[0].is_Active && !tiles[0].self_Mask.activeSelf && !tiles[3].is_Active);

        Assert.True(tiles[1].new_point.activeSelf);
        tiles[1].transform.Find("AlreadyHave").GetComponent<Button>().OnPointerClick(null);
        Assert.Equal("骑兵", Text("InformationInterface_Soldier/m_name"));
        Assert.True(Go("InformationInterface_Soldier/image_MaxLevel").activeSelf);
        Assert.False(tiles[1].new_point.activeSelf || Save.GetItemAttributeByName("骑兵").Is_new);
        Click("InformationInterface_Soldier/Button_确认");
        // Confirming the same card twice still leaves one copy in the deck.
        Click("InformationInterface_Soldier/Button_确认");
        Assert.Equal(new[] { "骑兵" }, Data.confirmCards.Select(c => c.Name));
        // Tiles 2 to 7 in turn, tile 3 among them unowned; the deck ends at 6 cards.
        foreach (var t in tiles.Skip(2).Take(6))
        {
            t.transform.Find("AlreadyHave").GetComponent<Button>().OnPointerClick(null);
            Click("InformationInterface_Soldier/Button_确认");
        }
        Assert.Equal(6, Data.confirmCards.Count);
        Assert.False(Go("InformationInterface_Soldier/image_MaxLevel").activeSelf);   // the last one is below the top level
        Assert.Equal(6, Go("Deck").GetComponentsInChildren<CardDeselect>().Length);
        // The first deck icon holds 骑兵, the first card added, so removing it leaves 5 cards and no
        // 骑兵.
        Click("Deck/icon_confirmCard(Clone)/Button_移除");
        Assert.Equal(5, Data.confirmCards.Count);
        Assert.DoesNotContain(Data.confirmCards, c => c.Name == "骑兵");

        // A long press lifts the tile's pen copy; released over the deck, it joins the deck.
        Engine.SetMouse(Camera.main.WorldToScreenPoint(Go("Deck").transform.position));
        tiles[0].On_Point_Down();
        // Holding for 0.3 seconds counts as a long press and lifts drag_Item.
        TestHost.Run("wait 0.3");
        Assert.True(tiles[0].drag_Item.activeSelf);
        tiles[0].On_Point_Up();
        // The dropped 步兵 is added after the five remaining cards, at index 5.
        Assert.Equal("步兵", Data.confirmCards[5].Name);

        // Picking 甘宁 and then 马超 checks that the info panel switches and hides 甘宁's portrait.
        Click("CardBagSystem/Panel_卡包/Button_甘宁");
        Click("CardBagSystem/Panel_卡包/Button_马超");
        Assert.Equal("马超", Text("InformationInterface_Generals/m_name"));
        Assert.False(Go("InformationInterface_Generals/Image_副将图像/甘宁").activeSelf);
        Click("InformationInterface_Generals/Button_确认");
        Assert.Equal("马超", Data.name_Generals);
        // The wait lets the deck's commander slot refresh before it is checked.
        TestHost.Run("wait 0.1");
        Assert.True(Go("Deck_副将/马超").activeSelf);
        Assert.Equal("马超", Text("Deck_副将/马超/m_name"));

        // The deck is kept by the menu: coming back shows the same icons.
        TestHost.Run("call MainMenu.BackStartScene", "call StartScene.SwitchScene", "wait 0.1");
        Assert.Equal(6, Go("Deck").GetComponentsInChildren<CardDeselect>().Length);
        Data.DeletConfirmCards();
        Assert.Equal(Commander_name.马超, Data.GetCommanderName());   // an empty deck falls back to the first general
    }

    [Fact]
    public void CampaignMap()
    {
        var save = Menu();
        // isUnlocked works as a closed overlay: hidden on 武都, which is open, and shown on 祁山,
        // which is closed.
        Assert.False(Go("Panel_关卡/Button_武都/isUnlocked").activeSelf);
        Assert.Equal("100", Text("Panel_关卡/Button_武都/Button_武都/room_cost"));
        Assert.True(Go("Panel_关卡/Button_祁山/isUnlocked").activeSelf);
        Assert.Throws<System.ArgumentException>(() => TestHost.Run("click Button_祁山"));   // its closed icon takes the click
        Assert.False(Go("Panel_关卡/Button_阴平").activeSelf);

        // A won battle at 武都 completes it, opens 祁山, locks the other starts and reveals the hidden road.
        Save.CompleteLevel("武都");
        Save.lock_Level("褒斜道");
        Save.Show_Level("武都");
        Menu(save);
        Assert.True(Go("Panel_关卡/Button_武都/isCompleteLevel").activeSelf);
        Assert.False(Go("Panel_关卡/Button_祁山/isUnlocked").activeSelf);
        // A locked level shows the 锁 sprite on its isUnlocked overlay.
        Assert.Equal(SceneKit.Sprite("UI/Map/锁"), Get<Image>("Panel_关卡/Button_褒斜道/isUnlocked").sprite);
        Assert.Throws<System.ArgumentException>(() => TestHost.Run("click Button_褒斜道"));   // and so does the lock
        Assert.Throws<System.ArgumentException>(() => TestHost.Run("click Button_武都"));     // and the done mark
        Assert.True(Go("Panel_关卡/Button_阴平").activeSelf && Go("Panel_关卡/Road_武都To阴平").activeSelf);
        Assert.True(Go("Panel_关卡/hide_tip_ui").activeSelf);
        // hide_tip_ui stays about five seconds, so 5.1 seconds clears it.
        TestHost.Run("wait 5.1");
        Assert.False(Go("Panel_关卡/hide_tip_ui").activeSelf);

        Data.AddConfirmCard(new ConfirmCard(ItemType.Soldier, "步兵", 1, 1, ItemRarity.Common));
        Save.SaveCount_Food(50);
        // 50 reserve food does not cover entry to 祁山, so the menu stays at build index 1; with
        // 1000 food the battle at index 2 loads.
        TestHost.Run("click Button_祁山");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Save.SaveCount_Food(1000);
        TestHost.Run("click Button_祁山");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("祁山", Data.name_Level);
        // Entering a level also saves the deck to the archive as confirm cards.
        Assert.Equal(new[] { "步兵" }, Save.GetData_ConfirmCardList().Select(c => c.Name));
    }

    [Fact]
    public void Rules_PityMaxLevelRefundAndEntryCost()
    {
        Menu();
        var lottery = (LotterySystem)Object.FindAnyObjectByType(typeof(LotterySystem));
        // Pity counter: after 9 draws the prize is at least Elite, and after 19 it is Legendary
        // and the counter resets to 0.
        Save.SaveCount_Lottery(9);
        Assert.True(lottery.DrawPrize().Rarity >= ItemRarity.Elite);
        Save.SaveCount_Lottery(19);
        Assert.Equal(ItemRarity.Legendary, lottery.DrawPrize().Rarity);
        Assert.Equal(0, Save.GetCurrentCount_Lottery());

        int points = Save.GetItemAttributeByName("步兵").experiencePoints;
        // TestHost passes 步兵 and 3 as the method's arguments.
        TestHost.Run("call ArchiveDataManager.AddExperienceToItem 步兵 3");
        Assert.Equal(points + 3, Save.GetItemAttributeByName("步兵").experiencePoints);

        // Every card at the top level: a draw refunds 50 of its 100 coins.
        var data = ArchiveSystem.Load<ArchiveData>("ArchiveData.json");
        // Every item is set to level 3, the top level, in the file on disk.
        data.itemAttributes.ForEach(i => i.itemLevel = 3);
        ArchiveSystem.Save("ArchiveData.json", data);
        Click("panel_Lottery/button_LotteryOne");
        // 500 − 100 + 50 = 450.
        Assert.Equal(450, Save.GetCurrentCoin_Count());

        // With maxExperiencePoints at 1, the first AddExperience already lifts the card to level 1
        // and marks it new.
        var card = new ItemAttribute { rarity = ItemRarity.Legendary, maxExperiencePoints = 1 };
        card.AddExperience();
        Assert.True(card.itemLevel == 1 && card.Is_new);
        card.AddExperience();
        card.AddExperience();
        card.AddExperience();
        // Four calls in total leave the card at level 3.
        Assert.Equal(3, card.itemLevel);

        Assert.Equal(100, Data.Get_Level_Enter_cost("上邽_村落"));
    }
}
