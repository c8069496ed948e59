/*
 * Runs the battle scene through xUnit facts. Each fact reboots with TestHost.Boot, writes a save
 * and a deck, loads build index 2 and then advances simulated time with Engine.RunSeconds or
 * Engine.Step. Play is driven either directly on the singletons (spawning units, damaging
 * buildings, adding food) or through TestHost.Run command strings: call, click, drag and wait.
 * Results are read from UI Text objects found by name and from the Spwan_Manager roster, filtered
 * by team. Several facts call Battle more than once, so each later part starts from a fresh save
 * and scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The battle scene, entered as the campaign map enters it.</summary>
public class BattleTests
{
    /// <summary>
    /// These are expression-bodied, so every use reads the singleton again; after a second Battle
    /// call they return the objects of the newly loaded scene.
    /// </summary>
    static ArchiveDataManager Save => ArchiveDataManager.Instance;
    static Spwan_Manager Spawn => Spwan_Manager.Instance;
    static GameData_manager Food => GameData_manager.Instance;
    /// <summary>
    /// Index 0 is the player's base and index 1 the enemy's; the setup test finds them at x −11 and
    /// x 11.
    /// </summary>
    static Team_Build Own => Battal_manager.Instance.team_Builds[0];
    static Team_Build Enemy => Battal_manager.Instance.team_Builds[1];

    /// <summary>
    /// A fresh save whose deck is 步兵, 弓兵, 骑兵 (its first cards) with 马超, entering the level as Button_Level does;
    /// the first-battle tutorial is done unless firstBattle.
    /// </summary>
    static void Battle(string level = "武都", bool firstBattle = false, int food = 1000, int cards = 3)
    {
        TestHost.Boot();
        // The flag is stored inverted: true means the tutorial is already behind the player, and
        // the tutorial test reads true again once the tutorial has closed.
        Save.SetBool_FristGame(!firstBattle);
        // This is the reserve. Play spends InSide_Cost, the field food, which the reserve feeds
        // over time (see the food test).
        Save.SaveCount_Food(food);
        var data = DataManager.Instance;
        // Take keeps the deck order, so cards: 1 gives only 步兵 and any value of 3 or more gives
        // all three cards; the number in each pair is the id passed to ConfirmCard.
        foreach (var (name, id) in new[] { ("步兵", 1), ("弓兵", 3), ("骑兵", 2) }.Take(cards))
            data.AddConfirmCard(new ConfirmCard(ItemType.Soldier, name, 1, id, ItemRarity.Common));
        data.name_Generals = "马超";
        data.name_Level = level;
        data.SaveConfirmCards();
        SceneManager.LoadScene(2);
        // Every fact starts 0.5 simulated seconds into the battle.
        Engine.RunSeconds(0.5f);
    }

    /// <summary>
    /// Returns null when no such component is loaded; the win and defeat facts use this to check
    /// whether a panel opened.
    /// </summary>
    static T Find<T>() where T : Component => Engine.FindAll<T>().FirstOrDefault();
    /// <summary>
    /// First throws when no Text has this name, so a missing label fails the test instead of
    /// returning null.
    /// </summary>
    static string Text(string name) => Engine.FindAll<Text>().First(t => t.name == name).text;
    static Enemy_Build_Base Building(Team_Build team, string name) => team.All_Build_list.First(b => b.name == name);
    /// <summary>
    /// Team 1 is the player's side and team 2 the enemy's, as the spawn calls pass them. Dead units
    /// still on the roster are not counted.
    /// </summary>
    static int Units(int team) => Spawn.Active_Character.Count(c => c.Team == team && !c.Is_dead);

    [Fact]
    public void SetupShowsLevelTerrainWeatherBasesHandAndTimer()
    {
        Battle("五丈原");
        var mana = Mana_manager.Instance;
        Assert.Equal("五丈原", Text("Room_name"));
        Assert.Equal("平原_场景", mana.background[0].sprite.name);
        Assert.Equal("平原_前景", mana.fowground[0].sprite.name);
        Assert.True(mana.rain_part.activeSelf && mana.mask_anim.gameObject.activeSelf);
        // Both bases: the enemy's layout is mirrored, its towers stand in front of its hall.
        Assert.Equal((-11f, 11f), (Own.transform.position.x, Enemy.transform.position.x));
        // The last argument is xUnit's decimal precision, so any x that rounds to 8.000 matches.
        Assert.Equal(8f, Building(Enemy, "Tower_up").transform.position.x, 3);
        Assert.Equal(1000f, Building(Enemy, "Hall").health.Cur_Health);
        Assert.Equal(new[] { "步兵", "弓兵", "骑兵" }, Card_Manager.Instance.Card_list.Select(c => c.card.Card_name_txt.text));
        Assert.Equal("马超", Commander_Panel.Instance.commander.card.Card_name_txt.text);
        // This is two seconds after the half-second setup, so 2.5 s in total; the label shows
        // whole seconds.
        Engine.RunSeconds(2);
        Assert.Equal("00:00:02", Text("Game_time"));

        // Rebooting resets the save and reloads index 2, so nothing from the 五丈原 battle carries
        // over.
        Battle("祁山", cards: 1);
        Assert.Equal("山道_场景", Mana_manager.Instance.background[0].sprite.name);
        Assert.Equal(new[] { "步兵" }, Card_Manager.Instance.Card_list.Select(c => c.card.Card_name_txt.text));   // a one-card deck is dealt as it is
        Assert.False(Mana_manager.Instance.rain_part.activeSelf);
    }

    [Fact]
    public void PlayingACardPaysFoodSpawnsItsSquadAndCoolsDown_RefusedWhenShortOutsideOrCooling()
    {
        Battle();
        // drag takes a hand slot and a target point. Slot 0 is 步兵, whose cost the card-modifier
        // test shows to be 3; right after setup the field food is below that.
        TestHost.Run("drag 0 -6 0");
        Assert.Equal(0, Units(1));                       // too little food
        Food.Add_inside_Cost(10);
        int food = Food.InSide_Cost;
        TestHost.Run("drag 0 3 0");                       // outside the own half
        Assert.Equal(0, Units(1));
        TestHost.Run("drag 0 -6 0");
        // Worked numbers: the 10 food added above covers the cost of 3, one card brings a squad of
        // 16, and −6 is accepted where 3 was refused.
        Assert.Equal(16, Units(1));
        Assert.Equal(food - 3, Food.InSide_Cost);
        Assert.True(Card_Manager.Instance.Card_list[0].card.Is_cd);
        TestHost.Run("drag 0 -6 0");                      // cooling down
        Assert.Equal(16, Units(1));
        Card_Manager.Instance.Card_list[1].card.Lock_Card();
        TestHost.Run("drag 1 -6 0");                      // locked
        Assert.Equal(16, Units(1));
        TestHost.Run("drag 2 -6 0");
        // Slot 2, 骑兵, brings 4 units, taking the count from 16 to 20.
        Assert.Equal(20, Units(1));
    }

    [Fact]
    public void FoodTricklesFromReserveShortfallWarnsAndCoinsShow()
    {
        Battle(food: 4);
        Engine.RunSeconds(2);
        // The reserve feeds the field at 1 per second, so 2 of the 4 have moved. Four seconds
        // later the reserve is empty and the field stays at 4.
        Assert.Equal((2, 2), (Food.InSide_Cost, Food.OutSide_Cost));
        Assert.Equal(("2", "2"), (Text("InSide_Cost"), Text("OutSide_Cost")));
        Engine.RunSeconds(4);
        Assert.Equal((4, 0), (Food.InSide_Cost, Food.OutSide_Cost));
        Food.Up_defaut_add_Count(1);
        // The default rate is 1 per second, as the trickle above shows, so adding 1 makes the
        // label read 2/秒.
        Assert.Equal("2/秒", Text("Speed"));
        var sfx = Audio_Manager.Instance.SFX_source.oneShots;
        // 4 field food cannot cover 5; the refusal also plays the one-shot named error on the SFX
        // source.
        Assert.False(Food.Check_inside_cost(5));
        Assert.Equal("error", sfx.Last().name);
        Food.Add_inside_Coin(20);
        Assert.Equal("20", Text("Coin"));
        // Destroying the enemy granary pays 50 food to the field.
        Building(Enemy, "Granary").health.Damage_Owner(9999);
        Assert.Equal(54, Food.InSide_Cost);
    }

    [Fact]
    public void SquadsWalkFindEachOtherFightAndDie()
    {
        Battle();
        // Both spawn calls take a position, a kind and a team number, and each places a full squad
        // of 16.
        Spawn.Spawn_Character(new Vector2(-3, 0), Character_Name.步兵, 1);
        Spawn.Spwan_Enemy(new Vector2(1, 0), Character_Name.步兵, 2);
        Assert.Equal((16, 16), (Units(1), Units(2)));
        var own = Spawn.Active_Character.First(c => c.Team == 1);
        var enemies = Spawn.Active_Character.Where(c => c.Team == 2).ToList();
        // Stored so the check below can see that the player's unit has moved right, toward the
        // enemy squad at x 1.
        float x = own.transform.position.x;
        Engine.RunSeconds(2);
        Assert.True(own.transform.position.x > x);
        Engine.RunSeconds(6);
        Assert.Contains(enemies, e => e.Is_dead);
        // Each bar shows its unit's health and hides at full health.
        var hurt = enemies.First(e => !e.Is_dead && e.health.Cur_Health < e.health.Max_health);
        Assert.Equal(hurt.health.Cur_Health / hurt.health.Max_health, hurt.health.bar.fill.fillAmount, 3);
        // The dead went back to the pool and come out of it fresh.
        var again = Spawn.Spawn_Character_return(new Vector2(-6, 0), Character_Name.步兵, 1);
        Assert.Equal((again.health.Max_health, false), (again.health.Cur_Health, again.Is_dead));
        Assert.False(again.health.bar.gameObject.activeSelf);

        // 奥特曼, alone with the enemy squads held, walks up to the enemy base and strikes it.
        Battle();
        TestHost.Run("call Team_Build_Enemy.Puase_Game");
        Spawn.Spawn_Character(new Vector2(-4, 0), Character_Name.奥特曼, 1);
        // Starting at x −4, 奥特曼 gets 15 simulated seconds to bring the Obstacle below 300 health.
        Engine.RunSeconds(15);
        Assert.True(Building(Enemy, "Obstacle").health.Cur_Health < 300);
    }

    [Fact]
    public void Rules_AnEnemyLvBuLandsBackOnItsOwnLayer()
    {
        Battle();
        var lvbu = Spawn.Spawn_Character_return(new Vector2(2, 0), Character_Name.吕布, 2);
        Spawn.Spawn_Character(new Vector2(-3, 0), Character_Name.步兵, 1);
        bool left = false, wrong = false;
        // The flags build up over 600 single frames: left must be set on at least one frame and
        // wrong on none, so even one frame on the Team_1 layer fails the test.
        for (int i = 0; i < 600; i++)
        {
            Engine.Step();
            left |= lvbu.gameObject.layer == LayerMask.NameToLayer("Default");   // in the air
            wrong |= lvbu.gameObject.layer == LayerMask.NameToLayer("Team_1");
        }
        Assert.True(left && !wrong);
    }

    [Fact]
    public void TowersAndHallsShootEnemiesInRange()
    {
        Battle();
        // Each 大盾兵 stands near the other side's base: x −6 is near the player's base at −11, and x
        // 6 is near the enemy base at 11. This gives each base's guns a target within 3 seconds.
        var intruder = Spawn.Spawn_Character_return(new Vector2(-6, 1), Character_Name.大盾兵, 2);
        var raider = Spawn.Spawn_Character_return(new Vector2(6, 1.3f), Character_Name.大盾兵, 1);
        Engine.RunSeconds(3);
        Assert.True(intruder.health.Cur_Health < intruder.health.Max_health);
        Assert.True(raider.health.Cur_Health < raider.health.Max_health);
    }

    [Fact]
    public void EnemyBaseSendsSquadsButHoldsThemDuringTheFirstBattleTutorial()
    {
        Battle(firstBattle: true);
        // Ten seconds is twice the 5-second send interval, and still no enemy unit appears.
        Engine.RunSeconds(10);
        Assert.Equal(0, Units(2));

        // Without the tutorial a squad leaves the enemy base every 5 s and marches on the own base.
        Battle();
        Engine.RunSeconds(5);
        var first = Spawn.Active_Character.Where(c => c.Team == 2).ToList();
        Assert.NotEmpty(first);
        // The first squad is caught just after leaving the base at x 11, between x 7 and 10.5.
        Assert.All(first, c => Assert.InRange(c.transform.position.x, 7, 10.5f));
        Engine.RunSeconds(5);
        // Five seconds later every unit of that squad is past x 7, heading toward the player's
        // base, and a second squad has been sent.
        Assert.All(first, c => Assert.True(c.transform.position.x < 7));
        Assert.True(Spawn.Active_Character.Count(c => c.Team == 2) > first.Count);
    }

    [Fact]
    public void WinPaysAndUnlocks()
    {
        Battle(food: 500);
        // Read before the win so the reward can be checked as a difference.
        int coins = Save.GetCurrentCoin_Count();
        Food.Add_inside_Coin(20);
        Building(Enemy, "Hall").health.Damage_Owner(99999);
        // One frame is enough for the hall's destruction to open Panel_LevelWin.
        Engine.Step();
        Assert.True(Find<Panel_LevelWin>() != null);
        Assert.Equal(("武都", "100", "200"), (Text("text_LevelName"), Text("text_GetCoin"), Text("text_CostFood")));
        // Worked total: the 20 coins earned in the field plus the 100 shown on the panel are added
        // to the saved coins.
        Assert.Equal(coins + 20 + 100, Save.GetCurrentCoin_Count());
        Assert.True(Save.GetLevelDataByName("武都").isCompleteLevel);
        Assert.True(Save.GetLevelDataByName("祁山").isUnlocked);
        Assert.True(Save.GetLevelDataByName("陈仓故道").Is_Lock);      // the other starting routes close
        // The short wait lets the scene change finish before the active scene is read.
        TestHost.Run("call Panel_LevelWin.Back_Main_Scence", "wait 0.1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DefeatRetreatAndRunOver()
    {
        // Defeat with food left: the panel's exit goes back to the menu.
        Battle();
        Building(Own, "Hall").health.Damage_Owner(99999);
        Engine.Step();
        Assert.True(Find<Panel_LevelOver>() != null);
        Assert.False(Save.GetLevelDataByName("武都").isCompleteLevel);
        TestHost.Run("call Panel_LevelOver.Exit_Game", "wait 0.1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        // Pause stops time and warns of the field food; retreating is a defeat.
        Battle();
        // Seven field food is at stake; the pause panel names this loss while Time.timeScale is 0.
        Food.Add_inside_Cost(7);
        TestHost.Run("call Panel_manager.open_panel pause_panel");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("损失7粮草", Text("reduce_cost"));
        TestHost.Run("call Pause_Panel.Exit_game");
        Assert.True(Find<Panel_LevelOver>() != null);

        // Defeat with no food left: the run is over and its statistics show.
        Battle(food: 0);
        Food.Add_inside_Cost(10);
        TestHost.Run("drag 0 -6 0");
        Building(Own, "Hall").health.Damage_Owner(99999);
        // The first wait lets Panel_LevelOver open before its Exit_Game is called. With no reserve
        // left, that exit leads to Panel_GameOver instead of MainMenu.
        TestHost.Run("wait 0.1", "call Panel_LevelOver.Exit_Game", "wait 0.1");
        var end = Find<Panel_GameOver>();
        Assert.False(end.isWin);
        // No city was captured in this run, and the food label reads 10, the field food added
        // above.
        Assert.Equal(("00:00:00", "0", "10"), (Text("text_AllGameTiem"), Text("text_AllCaptureCityCount"), Text("text_AllCostFood")));
        TestHost.Run("call Panel_GameOver.SwichScene", "wait 0.1");
        Assert.Equal("StartScene", SceneManager.GetActiveScene().name);
        Assert.False(Save.get_iswine());                             // a lost run keeps no cards
    }

    [Fact]
    public void TakingChangAnEndsTheRunWithTheOwnedCards()
    {
        Battle("长安");
        Building(Enemy, "Hall").health.Damage_Owner(99999);
        TestHost.Run("wait 0.1", "call Panel_GameOver.show_card_view");
        var end = Find<Panel_GameOver>();
        Assert.True(end.isWin);
        // An owned card is any save item with itemLevel above 0; the end panel has one child per
        // owned card.
        int owned = Save.GetData_ItemAttributeList().Count(i => i.itemLevel > 0);
        Assert.Equal(owned, end.card_view.Card_Contain.childCount);
        Assert.Equal("1", end.card_view.Card_Contain.GetChild(0).GetComponent<Show_Card>().exp_txt.text);
    }

    [Fact]
    public void FirstBattleTutorialStepsPanTheCameraThenReleasesTheEnemy()
    {
        Battle(firstBattle: true);
        var cam = Camare_Manager.Instance.transform;
        Assert.Equal("滑动屏幕移动视角", Text("Teach_text"));
        // Slider_tip starts a camera pan. The Slide action sent during the pan must not start
        // another, so after 4 seconds the camera rests at x 4.
        TestHost.Run("click Slider_tip", "call Teach_Panel.Complic_action Slide", "wait 4");   // a second swipe mid-pan is ignored
        Assert.Equal(4f, cam.position.x, 3);
        Assert.Equal("击破敌方大营即可获得胜利。", Text("Teach_text"));
        // The second swipe pans the camera back to x −4 within 8 seconds.
        TestHost.Run("wait 1", "click Slider_tip", "wait 8");
        Assert.Equal(-4f, cam.position.x, 3);
        // Skip text, then two taps on Comd_trigger with waits between them, end the tutorial,
        // after which no Teach_Panel is found.
        TestHost.Run("click Skip_text", "wait 1.5", "click Comd_trigger", "wait 1", "click Comd_trigger");
        Assert.Null(Find<Teach_Panel>());
        Assert.True(Save.GetBool_FristGame());
        // After the tutorial the first hand card sits under Card_Slot again.
        Assert.Equal(Card_Manager.Instance.Card_Slot.transform, Card_Manager.Instance.Card_list[0].transform.parent);
        Engine.RunSeconds(1);
        Assert.True(Units(2) > 0);
    }

    [Fact]
    public void Rules_CardModifiersAndCardsAddedInPlay()
    {
        Battle(cards: 1);
        var card = Card_Manager.Instance.Card_list[0];
        float cd = card.CD;
        // Cost modifiers are keyed by source name: adding x twice keeps a single cut of 1, so the
        // cost goes from 3 to 2.
        card.add_Chagne_value_Cost("x", 1);
        card.add_Chagne_value_Cost("x", 1);                          // the same source twice cuts once
        // A cut of 99 would take the cooldown below zero, but it stops at 1.
        card.add_Chagne_value_CD("x", 99);                           // clamped at 1
        Assert.Equal((2f, 1f), (card.Cost, card.CD));
        card.remove_Chagne_value_Cost("x");
        card.remove_Chagne_value_CD("x");
        Assert.Equal((3f, cd), (card.Cost, card.CD));

        // TestHost passes the words after the method name as its arguments; the new card joins the
        // one-card hand.
        TestHost.Run("call Card_Manager.Add_Card Solider 骑兵 0 0 3");
        Assert.Equal(2, Card_Manager.Instance.Card_list.Count);
        Assert.Equal(2, Card_Manager.Instance.Solider_data.charater_Data_list.Find(r => r.name == Character_Name.骑兵).Data_Lv);
    }

    [Fact]
    public void Rules_BuffsStackTheirTiersAndABulletWithoutOwnerGoes()
    {
        Battle(cards: 1);
        // Wraps the 步兵 table row; Get_Final returns its values with both buffs applied.
        var row = new Charater_Item_Data(Card_Manager.Instance.Solider_data.charater_Data_list.Find(r => r.name == Character_Name.步兵));
        row.Add_Buff(new Data_Add("a", 0, 1, 1, 0, 0, 0));
        row.Add_Buff(new Data_Add("b", 0, 1, 1, 0, 0, 0));
        Assert.Equal((15f, 1.6f), (row.Get_Final().Attack_Value.Value, row.Get_Final().Speed.Value));   // two tiers up each

        var owner = Spawn.Spawn_Character_return(new Vector2(-5, 0), Character_Name.步兵, 1);
        var bullet = new GameObject("bullet").AddComponent<Bullet>();
        bullet.Inite_Bullet_direct(Vector2.up, owner, 1, new Vector2(-5, 5));
        Object.Destroy(owner.gameObject);
        Engine.RunSeconds(0.5f);
        // Unity's == reports a destroyed Object as null, so this checks that the bullet removed
        // itself within half a second of losing its owner.
        Assert.True(bullet == null);
    }

    [Fact]
    public void Rules_DataFitsFormationsTablesAndBases()
    {
        // Only a boot is needed here: these checks read loaded resources, not a scene.
        TestHost.Boot();
        var chars = Resources.Load<Character_Data>("Data/Character_Data");
        var bases = Resources.Load<Enemy_Build_Data>("Data/Enemy_Build_Data");
        foreach (Character_Name n in System.Enum.GetValues(typeof(Character_Name)))
        {
            var row = chars.charater_Data_list.Single(r => r.name == n);
            // Every squad fits its formation (Spwan_Manager indexes the positions by Spwan_Count).
            Assert.True(Solider_queue.instatnce.Find_Creat_pos(n, row.Spwan_Count, Vector2.zero, 1).Count >= row.Spwan_Count, n.ToString());
        }
        foreach (var lv in bases.enemy_Build_Datas)
            foreach (var b in new[] { Build_name.主城, Build_name.防御塔, Build_name.拒马, Build_name.粮仓 })
                Assert.Contains(lv.build_Values, v => v.build_Name == b);
        // Every room's levels exist.
        foreach (var room in DataManager.Instance.room_Data.room_Info_list)
        {
            // InRange is inclusive, so each level must be a valid index from 0 to Count − 1 of its
            // table.
            Assert.InRange(room.Build_Lv, 0, bases.enemy_Build_Datas.Count - 1);
            Assert.InRange(room.Solider_LV, 0, chars.lv_Data_Lists.Count - 1);
        }
    }
}
