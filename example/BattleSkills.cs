// Commanders, spells and player buildings of the battle scene: the commander prefabs that
// Spwan_Manager loads by path, the prefabs the spells throw, the spells on the Skill_Manager and the
// player buildings of Spwan_Manager.spwan_list_Builde, each with the components and serialized fields
// its scripts read.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static SceneKit;

public static class BattleSkills
{
    // Prefab assets made by RegisterPrefabs (made again after each Engine.Reset).
    static Dictionary<Commander_name, Commander_Base> commanders;
    static List<Character_Build_Base> builds;
    static Coco_Prefab cola, chicken, noodle, pig;
    static Elephant_logic elephant;
    static Lightning_logic lightning;
    static GameObject bigBoom;
    static Arrow arrow;

    /// <summary>Commander prefab path, as Spwan_Manager.Spawn_Commander builds it.</summary>
    public static string CommanderPath(Commander_name name) => "Character/Commander/Commander_" + name;

    /// <summary>Registers the prefabs that the commanders, spells and player buildings load by path.</summary>
    public static void RegisterPrefabs()
    {
        arrow = BattleScene.ArrowPrefab("Arrow_build", 0.3f);
        commanders = new Dictionary<Commander_name, Commander_Base>
        {
            [Commander_name.马超] = MaChao(),
            [Commander_name.甘宁] = GanNing(),
            [Commander_name.郭嘉] = Guojia(),
            [Commander_name.黄月英] = Huangyueying(),
            [Commander_name.邓艾] = DengAi(),
            [Commander_name.蔡文姬] = CaiWenJi(),
        };
        foreach (var c in commanders) Engine.RegisterPrefab(CommanderPath(c.Key), c.Value.gameObject);

        cola = Coco("Coco_可乐", true);
        chicken = Coco("Coco_黄焖鸡米饭", true);
        noodle = Coco("Coco_泡面", false);
        pig = Coco("Coco_猪脚饭", false);
        elephant = ElephantPrefab();
        lightning = LightningPrefab();
        bigBoom = Engine.NewPrefab("BigBoom");

        builds = new List<Character_Build_Base>
        {
            Tower(Build_name.防御塔),
            Tower(Build_name.哨兵塔),
            Tower(Build_name.猴子塔),
            Spawner<Character_Hall_Build>(Build_name.学校食堂),
            Spawner<Character_Hall_Build>(Build_name.海底捞),
            Spawner<Character_Kun_Build>(Build_name.训练生塔),
            Spawner<Character_Kun_Build>(Build_name.高建国),
            Stack(Build_name.军屯, "Stack"),
            Stack(Build_name.粮仓, "Build"),
            Build<Character_Build_Base>(Build_name.拒马, "Build"),
        };
    }

    /// <summary>The player buildings for Spwan_Manager.spwan_list_Builde, one per placeable Build_name.</summary>
    public static List<Character_Build_Base> BuildPrefabs() => new List<Character_Build_Base>(builds);

    /// <summary>The commanders for Spwan_Manager.Spwan_Commander_list (Spawn_Commander needs it non-empty).</summary>
    public static List<Commander_Base> CommanderPrefabs() => commanders.Values.ToList();

    // ---------------------------------------------------------------- spells

    /// <summary>Adds the spells to the battle scene's Skill_Manager object.</summary>
    public static void Build(Skill_Manager manager)
    {
        var root = manager.gameObject;

        var chickenSkill = Skill<Skill_chiken_meter>(root, Skill_name.黄焖鸡米饭);
        chickenSkill.Skill_Item_Prefab = chicken;
        chickenSkill.skill_rage = 2;

        var colaSkill = Skill<Skill_Coca>(root, Skill_name.可乐);
        colaSkill.Skill_Item_Prefab = cola;
        colaSkill.skill_rage = 2;
        colaSkill.skil_duration = 3;

        var arrows = Skill<Skill_miilon_Arrow>(root, Skill_name.万剑齐发);
        arrows.skill_Rage = 2;
        arrows.Skill_Time = 3;
        arrows.Damage_gap = 0.5f;

        var noodleSkill = Skill<Skill_Fast_Nodell>(root, Skill_name.泡面);
        noodleSkill.Skill_Item_Prefab = noodle;
        noodleSkill.add_Cost = 3;
        noodleSkill.add_Coin = 30;

        Skill<Slill_Elephant_Attack>(root, Skill_name.南蛮入侵).Elephant_Prefab = elephant;

        Skill<Skill_Pig_meter>(root, Skill_name.猪脚饭).Skill_Item_Prefab = pig;

        Skill<Skill_BigBoom>(root, Skill_name.核弹).BigBoom_prefab = bigBoom;

        var bolts = Skill<Skill_Lightning_Attack>(root, Skill_name.五雷轰顶);
        bolts.lightning_prefab = lightning;
        bolts.Skill_Duration = 3;
        bolts.Skill_Rage = 2.5f;
        bolts.Linght_audio = Clip("Audio/Skill_雷击");

        var charge = Skill<Skill_ShiLuPoZhu>(root, Skill_name.势如破竹);
        charge.skill_Rage = 3;
        charge.Skill_duration = 5;

        Skill<Skill_GanNing>(root, Skill_name.隐蔽行军);

        var fire = Skill<Skill_yindizhiyi>(root, Skill_name.因地制宜);
        fire.Skill_Range = 2.5f;
        fire.Skill_duration = 3;
        fire.Skill_damage_rate = 0.1f;

        Skill<Skill_MachineOfWar>(root, Skill_name.战争器械).Duration = 10;

        Skill<Skill_DengAi>(root, Skill_name.五谷丰登);

        var heal = Skill<Skill_qishihuis>(root, Skill_name.起死回生);
        heal.Skill_Range = 3;
        heal.Health_rate = 0.3f;
    }

    /// <summary>One spell on the Skill_Manager object, with its own sound, which Skill_Base.Inite_skill hands to the manager's Entity_Audio.</summary>
    static T Skill<T>(GameObject manager, Skill_name name) where T : Skill_Base
    {
        var skill = manager.AddComponent<T>();
        skill.skill_name = name;
        skill.skill_audio = new Audio_Item { auido_name = name.ToString(), clip = Clip("Audio/Skill_" + name) };
        return skill;
    }

    /// <summary>A thrown item: the cola and the chicken open their circle (particel) on landing, the noodles
    /// and the trotters only start their animator.</summary>
    static Coco_Prefab Coco(string name, bool circle)
    {
        var go = Engine.NewPrefab(name);
        var coco = go.AddComponent<Coco_Prefab>();
        coco.anim = go.AddComponent<Animator>();
        coco.anim.enabled = false;
        if (circle) coco.particel = Obj("Circle", go.transform, false);
        return coco;
    }

    /// <summary>The charging elephant: its trigger collider hits the Team_2 units it runs into.</summary>
    static Elephant_logic ElephantPrefab()
    {
        var go = Engine.NewPrefab("Elephant");
        var box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(1.5f, 1.5f);
        return go.AddComponent<Elephant_logic>();
    }

    /// <summary>A bolt: its sprite sheet child strikes on frame 3 (attack_event) and ends on the last frame
    /// (end_event), both through Lighyning_anim_event as the clip's events.</summary>
    static Lightning_logic LightningPrefab()
    {
        var go = Engine.NewPrefab("Lightning");
        var logic = go.AddComponent<Lightning_logic>();
        var sheet = Obj("Lightning_anim", go.transform);
        var events = sheet.AddComponent<Lighyning_anim_event>();
        events.owner = logic;
        BattleScene.Sheet(sheet.transform, null, CharacterState.Skill, "VFX/Lightning", false, events, "attack_event", frames: 8, fps: 10, eventFrame: 3);
        BattleScene.Sheet(sheet.transform, null, CharacterState.Die, "VFX/Lightning", false, events, "end_event", frames: 8, fps: 10, eventFrame: 7);
        return logic;
    }

    // ---------------------------------------------------------------- commanders

    /// <summary>A commander: its component, Health (Owner_cmd, bar), the body collider, Entity_Audio with its
    /// AudioSource, and a CharacterAnimator whose sheets are Idle, Walk, Attack (frame event → Attack_Action,
    /// attack end → Attack_End) and Die (last frame → destroy_commder), plus the states given.</summary>
    static T Commander<T>(Commander_name name, params (CharacterState state, string method)[] extra) where T : Commander_Base
    {
        var go = Engine.NewPrefab("Commander_" + name);
        var cmd = go.AddComponent<T>();
        cmd.cmd_name = name;
        cmd.find_enemy_range = 4;
        cmd.circleCollider = go.AddComponent<CircleCollider2D>();
        cmd.circleCollider.radius = 0.44f;
        cmd.health = BattleScene.NewHealth(go, go.transform, 0.7f);
        cmd.health.Owner_cmd = cmd;
        cmd.audio_play = BattleScene.NewAudio(go, go.name, "skill", "death");
        cmd.anim = Animator(go.transform, "Model", cmd,
            new[] { (CharacterState.Attack, "Attack_Action"), (CharacterState.Die, "destroy_commder") }.Concat(extra).ToArray());
        return cmd;
    }

    static Commander_MaChao MaChao()
    {
        var c = Commander<Commander_MaChao>(Commander_name.马超);
        c.Skill_Range = 3;
        c.Skill_duration = 5;
        return c;
    }

    static Commander_GanNing GanNing()
    {
        var c = Commander<Commander_GanNing>(Commander_name.甘宁, (CharacterState.Run, null));
        c.Tenty_Data = new cmd_Data { damage = 80, attack_cd = 1, attack_rage = 0.8f, speed = 3, health = 500 };
        return c;
    }

    static Commander_Guojia Guojia() => Commander<Commander_Guojia>(Commander_name.郭嘉, (CharacterState.Skill, "End_Skill"));

    static Commander_CaiWenJi CaiWenJi() => Commander<Commander_CaiWenJi>(Commander_name.蔡文姬, (CharacterState.Skill, "End_Skill"));

    static Commander_DengAi DengAi()
    {
        var c = Commander<Commander_DengAi>(Commander_name.邓艾);
        c.Spawn_Build_time = 5;
        c.Stack_limit = 3;
        return c;
    }

    /// <summary>黄月英: shoots arrows; the war machine (Car_anim, hidden until Enter_Car_State) hits buildings on its
    /// attack frame (Car_Attack_Action); her passive places the defence tower prefab (build).</summary>
    static Commander_Huangyueying Huangyueying()
    {
        var c = Commander<Commander_Huangyueying>(Commander_name.黄月英);
        c.arrow = BattleScene.ArrowPrefab("Arrow_黄月英", 0.3f);
        c.hide_rage = 1.5f;
        c.Car_Data = new cmd_Data { damage = 80, attack_cd = 2, attack_rage = 1.5f, speed = 1, health = 1000 };
        c.Car_anim = Animator(c.transform, "Car", c, (CharacterState.Attack, "Car_Attack_Action"), (CharacterState.Die, null));
        c.Car_anim.gameObject.SetActive(false);
        c.build = DefenceTower();
        return c;
    }

    /// <summary>The tower 黄月英 places: a base's tower with her arrow.</summary>
    static Characher_Defand_Build DefenceTower()
    {
        var b = BattleScene.Building<Characher_Defand_Build>(null, "Defand_Build_黄月英", Build_name.防御塔, Vector2.zero, 0.5f);
        b.Team_1_sprite = Sprite("Build/防御塔_1");
        b.Team_2_sprite = Sprite("Build/防御塔_2");
        b.arrow = arrow;
        return b;
    }

    /// <summary>A CharacterAnimator child with one sprite sheet per state: Idle and Walk (and Run) loop; Attack
    /// calls its method on frame 3, then raises attack end and returns to Idle; Die and Skill call theirs on the
    /// last frame.</summary>
    static CharacterAnimator Animator(Transform parent, string name, Component target, params (CharacterState state, string method)[] states)
    {
        var model = Obj(name, parent);
        var anim = model.AddComponent<CharacterAnimator>();
        var all = new List<(CharacterState state, string method)> { (CharacterState.Idle, null), (CharacterState.Walk, null) };
        all.AddRange(states);
        foreach (var (state, method) in all)
        {
            bool loop = state == CharacterState.Idle || state == CharacterState.Walk || state == CharacterState.Run;
            bool attack = state == CharacterState.Attack;
            BattleScene.Sheet(model.transform, anim, state, "Character/" + parent.name + "/" + name, loop, method != null ? target : null, method,
                attack, 6, 10, attack ? 3 : 5);
        }
        return anim;
    }

    // ---------------------------------------------------------------- player buildings

    /// <summary>A player building: its Character_Build_Base component with build_Item_Data.build_name (how
    /// Spwan_Build finds it) and Data (read at init), Health owned by it, the collider and the sprite.</summary>
    static T Build<T>(Build_name name, string tag) where T : Character_Build_Base
    {
        var go = Engine.NewPrefab("Build_" + name);
        go.tag = tag;
        var b = go.AddComponent<T>();
        b.build_Item_Data.build_name = name;
        b.circleCollider2D = go.AddComponent<CircleCollider2D>();
        b.circleCollider2D.radius = 0.5f;
        b.Model_sprite = go.AddComponent<SpriteRenderer>();
        b.health = BattleScene.NewHealth(go, go.transform, 0.9f);
        b.health.Owner = b;
        return b;
    }

    static Character_Arrow_Build Tower(Build_name name)
    {
        var b = Build<Character_Arrow_Build>(name, "Build");
        b.arrow = arrow;
        b.shoot_pos = Obj("shoot_pos", b.transform).transform;
        b.shoot_pos.localPosition = new Vector3(0, 1, 0);
        return b;
    }

    /// <summary>A building that sends a unit every Spwan_time; the hall also plays its "init" sound.</summary>
    static T Spawner<T>(Build_name name) where T : Character_Build_Base
    {
        var b = Build<T>(name, "Build");
        Set(b, "Spwan_time", 8f);
        if (b is Character_Hall_Build)
        {
            b.entity_audio = BattleScene.NewAudio(b.gameObject, b.name, "init");
        }
        return b;
    }

    static Character_Stack_Build Stack(Build_name name, string tag)
    {
        var b = Build<Character_Stack_Build>(name, tag);
        b.add_Cost_Rate = 0.5f;
        return b;
    }
}
