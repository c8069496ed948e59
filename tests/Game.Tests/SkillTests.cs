/*
 * Plays whole battles through the same host commands a player would type, then checks the game's
 * singletons directly. Battle boots a fresh game, saves a deck whose card types are worked out
 * from the enums, loads scene 2 and adds 100 food with the passive trickle turned off. "drag i x
 * y" plays hand card i at (x, y), and index Slot plays the commander card. Unit places frozen
 * targets or allies to be hit, healed or buffed. Tests run one at a time because they share static
 * singletons, which Boot resets at the start of each battle.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Player buildings, commanders and spells, played from the hand as the host plays them.</summary>
public class SkillTests
{
    /// <summary>
    /// These getters run again on each access, so after Boot they reach the singleton instances of
    /// the new game.
    /// </summary>
    static Spwan_Manager Spawn => Spwan_Manager.Instance;
    static GameData_manager Food => GameData_manager.Instance;
    static System.Collections.Generic.List<Card_Base> Hand => Card_Manager.Instance.Card_list;
    static int Slot => Hand.Count;   // the commander slot: drag index after the hand

    /// <summary>The first battle (its tutorial holds the enemy waves back) with this general and deck, and food to spend.</summary>
    static void Battle(string general, params string[] deck)
    {
        TestHost.Boot();
        var data = DataManager.Instance;
        // The card type comes from the enum that defines the name: Character_Name gives Soldier,
        // Skill_name gives Spell, and a name in neither becomes a Building.
        foreach (var name in deck)
            data.AddConfirmCard(new ConfirmCard(
                Enum.IsDefined(typeof(Character_Name), name) ? ItemType.Soldier
                : Enum.IsDefined(typeof(Skill_name), name) ? ItemType.Spell : ItemType.Building, name, 1, 1, ItemRarity.Common));
        data.name_Generals = general;
        data.name_Level = "武都";
        // The deck, general and level are all set and saved before scene 2 loads.
        data.SaveConfirmCards();
        SceneManager.LoadScene(2);
        // Half a second lets the scene start before its food is changed.
        Engine.RunSeconds(0.5f);
        Food.Add_inside_Cost(100);
        Food.OutSide_Cost = 0;   // no trickle: food changes only by what is played
    }

    /// <summary>A unit standing still at (x, y): team 2 is an enemy.</summary>
    static Character_Base Unit(float x, float y, int team = 2, Character_Name name = Character_Name.步兵)
    {
        // Runs for the same name and level 0 just before that name is spawned.
        Card_Manager.Instance.Solider_data.Inite_Character(name, 0);
        var u = Spawn.Spawn_Character_return(new Vector2(x, y), name, team);
        u.Forzen();
        return u;
    }

    /// <summary>
    /// Returns null when no live component of that type exists.
    /// </summary>
    static T Live<T>() where T : Component => Engine.FindAll<T>().FirstOrDefault();
    static float Hp(Character_Base u) => u.health.Cur_Health;

    // ---------------------------------------------------------------- commanders

    [Fact]
    public void MaChao_DeploysWithHisRiders_CutsSoldierCosts_AndHisChargeBuffsNearbyUnits()
    {
        Battle("马超", "步兵", "弓兵");
        TestHost.Run($"drag {Slot} -3 0");
        var cmd = Assert.IsType<Commander_MaChao>(Spawn.Cur_Commander);
        Assert.Equal(-3f, cmd.transform.position.x, 0);
        Assert.Contains(Spawn.Active_Character, c => c.Data.name == Character_Name.骑兵 && c.Team == 1);
        // Both soldier cards drop from cost 3 to 2.
        Assert.Equal(new[] { 2f, 2f }, Hand.Select(c => c.Cost));   // 紧急动员: 3 - 1
        // An ally on the commander's x, half a unit up, so it is in reach of his charge.
        var near = Unit(cmd.transform.position.x, 0.5f, 1);
        TestHost.Run($"drag {Slot} -3 0");                          // the slot now holds 势如破竹
        Assert.Contains(near.Data.data_Adds, a => a.data_Name == "势如破竹");
    }

    [Fact]
    public void GanNing_HalvesSoldierCooldowns_AndHisMarchRecallsHimForFood()
    {
        Battle("甘宁", "步兵", "弓兵");
        TestHost.Run($"drag {Slot} -3 0");
        Assert.IsType<Commander_GanNing>(Spawn.Cur_Commander);
        Assert.Equal(new[] { 2.5f, 2.5f }, Hand.Select(c => c.CD));   // 重整旗鼓: 5 - 5 * 0.5
        // Waits past the skill's cooldown so the drag below is accepted.
        Engine.RunSeconds(5.2f);                                      // 隐蔽行军 starts cooling when shown
        int food = Food.InSide_Cost;
        TestHost.Run($"drag {Slot} -3 0");
        Assert.False(Spawn.Cur_Commander.gameObject.activeSelf);
        // The march costs 3 food and the recall gives back 5.
        Assert.Equal(food - 3 + 5, Food.InSide_Cost);
        // The commander card is unlocked again, so he can be redeployed.
        Assert.False(Commander_Panel.Instance.commander.card.Is_lock);
    }

    [Fact]
    public void GuoJia_MakesSpellsCheaper_AndHisFireBurnsEnemiesInItsCircle()
    {
        Battle("郭嘉", "步兵", "可乐", "万剑齐发");
        var costs = Hand.Select(c => c.Cost).ToArray();
        TestHost.Run($"drag {Slot} -3 0");
        Assert.IsType<Commander_Guojia>(Spawn.Cur_Commander);
        // The soldier stays at 3, and each spell falls to the floor of 1.
        Assert.Equal(new[] { 3f, 1f, 1f }, Hand.Select(c => c.Cost));   // 运筹帷幄: spells -3, at least 1
        var inside = Unit(-1, 0);
        // Lies 2.8 above the point the fire is cast on, outside its circle.
        var outside = Unit(-1, 2.8f);
        TestHost.Run($"drag {Slot} -1 0");
        Engine.RunSeconds(1.5f);
        Assert.True(Hp(inside) < inside.health.Max_health);
        Assert.Equal(outside.health.Max_health, Hp(outside));
        Spawn.Cur_Commander.health.Damage_Owner(9999);               // his fall gives back what was cut
        // Gives his fall time to take effect before the costs are read.
        Engine.RunSeconds(2);
        Assert.Equal(costs, Hand.Select(c => c.Cost));
    }

    [Fact]
    public void HuangYueYing_PlacesATower_AndHerWarMachineReplacesHerUntilItFalls()
    {
        Battle("黄月英", "步兵", "弓兵");
        TestHost.Run($"drag {Slot} -3 0");
        var cmd = Assert.IsType<Commander_Huangyueying>(Spawn.Cur_Commander);
        var tower = Live<Characher_Defand_Build>();
        // The tower stands at x = -8 on team 1, even though the commander was dragged to -3.
        Assert.Equal((-8f, 1), (tower.transform.position.x, tower.Team));
        TestHost.Run($"drag {Slot} -3 0");
        Assert.True(cmd.Car_anim.gameObject.activeSelf);
        // The machine replaces her health with its own 1000.
        Assert.Equal(1000f, cmd.health.Cur_Health);
        Assert.True(Commander_Panel.Instance.skill.card.Is_lock);
        var wall = Battal_manager.Instance.team_Builds[1].All_Build_list.First(b => b.name == "Tower_up");
        // Set one unit left of the wall so the machine is already in reach.
        cmd.transform.position = wall.transform.position + Vector3.left;
        Engine.RunSeconds(4.5f);
        // The 4.5 s wait should hold exactly two blows: 400 - 160 = 240.
        Assert.Equal(400f - 2 * 80, wall.health.Cur_Health);        // one blow of 80 every 2 s
        cmd.health.Damage_Owner(1000);                              // the machine falls: she is back
        Assert.False(cmd.Car_anim.gameObject.activeSelf);
        Assert.False(Commander_Panel.Instance.skill.card.Is_lock);
    }

    [Fact]
    public void DengAi_FarmsHisPlotsForCoin_AndHisHarvestClearsThem()
    {
        Battle("邓艾", "步兵", "弓兵");
        TestHost.Run($"drag {Slot} -3 0");
        var cmd = Assert.IsType<Commander_DengAi>(Spawn.Cur_Commander);
        Engine.RunSeconds(6);
        Assert.NotEmpty(cmd.Stack_list);
        // 1 + 0.5 for a plot = 1.5.
        Assert.Equal(1.5f, Food.defaut_add_Count);                  // a plot raises the food rate by 0.5
        Engine.RunSeconds(12);
        Assert.True(Food.Coin >= 20);                               // he cut one down for 20 coins
        Assert.Equal(cmd.Stack_list.Count, Spawn.enemy_Count);      // a plot used again is counted again
        int coin = Food.Coin;
        // Copied before the harvest, which is expected to clear the plots.
        var plots = cmd.Stack_list.ToList();
        TestHost.Run($"drag {Slot} -3 0");
        Engine.RunSeconds(0.5f);
        Assert.All(plots, p => Assert.False(p.gameObject.activeSelf));
        // Uses >= because the farming may add coin during the wait.
        Assert.True(Food.Coin >= coin + 20 * plots.Count);         // 20 coins a plot
    }

    [Fact]
    public void CaiWenJi_StrengthensCostlySoldiers_AndHerSongHealsNearbyUnits()
    {
        Battle("蔡文姬", "步兵", "吕布");
        TestHost.Run($"drag {Slot} -3 0");
        Assert.IsType<Commander_CaiWenJi>(Spawn.Cur_Commander);
        Assert.NotEqual("炼药", ((Card_Solider)Hand[0]).add_data?.data_Name);   // cost 3
        Assert.Equal("炼药", ((Card_Solider)Hand[1]).add_data.data_Name);   // cost 5
        var hurt = Unit(-3, 0.5f, 1);
        hurt.health.Damage_Owner(20);                                // healed by 30% of its health
        TestHost.Run($"drag {Slot} -3 0");
        // 30% of its health covers the 20 damage, so it is back to full.
        Assert.Equal(hurt.health.Max_health, Hp(hurt));
    }

    // ---------------------------------------------------------------- spells

    [Fact]
    public void DamageSpells_HitTheEnemiesInTheirArea()
    {
        // Hand indices 0 to 3 follow the order of the deck given here.
        Battle("马超", "万剑齐发", "南蛮入侵", "五雷轰顶", "核弹");
        var rain = Unit(-2, 0);
        // 5000 health keeps the target alive, so the full 600 can be measured.
        rain.health.Inite_health(5000);
        var rainFar = Unit(-2, 2.5f);
        TestHost.Run("drag 0 -2 0");
        Engine.RunSeconds(3);
        // The tolerance absorbs rounding across the ticks.
        Assert.Equal(5000f - 600f, Hp(rain), 1);                     // 600 shared over the rain's ticks
        Assert.Equal(rainFar.health.Max_health, Hp(rainFar));

        var path = Unit(-1, -2);
        TestHost.Run("drag 1 -3 -2");                                // the elephant charges right
        Engine.RunSeconds(3);
        Assert.Equal(0f, Hp(path));

        var struck = Unit(3, 1);
        TestHost.Run("drag 2 3 1");
        Engine.RunSeconds(3);
        Assert.Equal(0f, Hp(struck));                                // 300 a bolt

        // Placed far from the nuke's drop point at (0, 0).
        var anywhere = Unit(8, -3);
        var cam = Camare_Manager.Instance.transform;
        var at = cam.position;
        TestHost.Run("drag 3 0 0");
        Engine.RunSeconds(2.1f);
        Assert.Equal(0f, Hp(anywhere));                              // the nuke hits every unit
        Assert.NotEqual(at, cam.position);                           // and shakes the camera
        Engine.RunSeconds(1);
        // One more second lets the shake end and the camera settle back where it was.
        Assert.Equal(at, cam.position);
        // The nuke card stays locked after use.
        Assert.True(Hand[3].card.Is_lock);

        TestHost.Run("drag 2 3 1");                                  // no enemy is left there
        Engine.RunSeconds(7);
        Assert.DoesNotContain(Engine.FindAll<VFX_Event_trigger>(), v => v.vxf_Name == vxf_name.Lighning_smok);   // the smoke goes when the bolts' time runs out
    }

    [Fact]
    public void SupportSpells_HealBuffAndFeed()
    {
        Battle("马超", "可乐", "黄焖鸡米饭", "猪脚饭", "泡面");
        var hurt = Unit(-3, 0, 1);
        hurt.health.Damage_Owner(50);
        TestHost.Run("drag 0 -3 0");
        Engine.RunSeconds(1.5f);
        // Only a partial heal is required, not full health.
        Assert.True(Hp(hurt) > hurt.health.Max_health - 50);

        var ally = Unit(-3, -1, 1);
        TestHost.Run("drag 1 -3 -1");
        Engine.RunSeconds(1);
        // The buff is recorded under the spell's own name.
        Assert.Contains(ally.Data.data_Adds, a => a.data_Name == "黄焖鸡米饭");

        int food = Food.InSide_Cost;
        TestHost.Run("drag 2 -3 0");
        Engine.RunSeconds(1);
        Assert.Equal(food - 2 + 5, Food.InSide_Cost);               // 猪脚饭 level 1: 5 food

        food = Food.InSide_Cost;
        int coin = Food.Coin;
        TestHost.Run("drag 3 -3 0");
        Engine.RunSeconds(1);
        // 泡面 costs 2, then gives 3 food and 30 coins.
        Assert.Equal((food - 2 + 3, coin + 30), (Food.InSide_Cost, Food.Coin));
    }

    // ---------------------------------------------------------------- player buildings

    [Fact]
    public void BuildingCards_PlaceBuildingsThatShootSpawnBlockAndPayFood()
    {
        Battle("马超", "防御塔", "训练生塔", "学校食堂", "拒马", "粮仓");
        TestHost.Run("drag 0 -4 0");
        var tower = Live<Character_Arrow_Build>();
        // Checked to one decimal place.
        Assert.Equal(-4f, tower.transform.position.x, 1);
        var target = Unit(-1, 0);
        Engine.RunSeconds(3);
        Assert.True(Hp(target) < target.health.Max_health);         // the tower shoots

        TestHost.Run("drag 1 -5 1");
        // Nine seconds gives the building time to spawn a unit.
        Engine.RunSeconds(9);
        Assert.Contains(Spawn.Active_Character, c => c.Data.name == Character_Name.坤坤 && c.Team == 1);

        TestHost.Run("drag 2 -5 -1");
        Engine.RunSeconds(9);
        Assert.Contains(Spawn.Active_Character, c => c.Data.name == Character_Name.大学生 && c.Team == 1);

        TestHost.Run("drag 3 -2 -2");
        // Single fails if more than one 拒马 exists.
        var obstacle = Engine.FindAll<Character_Build_Base>().Single(b => b.build_Item_Data.build_name == Build_name.拒马);
        // Placed on the Team_1 layer, so it blocks like a team 1 object.
        Assert.Equal(LayerMask.NameToLayer("Team_1"), obstacle.gameObject.layer);

        TestHost.Run("drag 4 -6 2");
        var granary = Engine.FindAll<Character_Stack_Build>().Single();
        Assert.Equal(1.5f, Food.defaut_add_Count);                  // food comes half again as fast
        granary.health.Damage_Owner(1000);
        // Destroying the granary drops the rate back to 1.
        Assert.Equal(1f, Food.defaut_add_Count);
    }
}
