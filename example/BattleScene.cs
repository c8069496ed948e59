// The battle scene (build index 2) and the prefabs that its scripts load by path or hold, built in
// code as Unity's editor would lay them out: both bases with their buildings, a unit prefab for every
// Character_Name, arrows, bullets and pooled effects, the hand cards and the panels.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Builds the battle scene and the prefabs its scripts look up, filling each component's fields in
/// code. RegisterPrefabs must run before Build. It fills the static arrow, vfx, units and showCard
/// fields and registers the bases, hand cards and info panels with Engine under load paths. Build
/// then hands those same objects to Spwan_Manager and the game-over panel. Units, buildings and
/// effects all go through NewHealth, NewAudio and Sheet, so each one gets a health bar child, clips
/// named after its owner and one sprite-sheet child per state. Build puts the camera, terrain,
/// managers, hand, commander slot, aim line and panels under one "Battle" root, then calls
/// BattleSkills.Build last.
/// </summary>
public static class BattleScene
{
    // Prefabs that the scene references directly (made again on every RegisterPrefabs).
    static Dictionary<Character_Name, Character_Base> units;
    /// <summary>
    /// One trigger per vxf_name value, and Build copies all of them into Spwan_Manager.VFX_list.
    /// </summary>
    static Dictionary<vxf_name, VFX_Event_trigger> vfx;
    /// <summary>
    /// One shared arrow prefab that every archer and every building made here shoots, so it has to
    /// exist before UnitPrefab or Building runs.
    /// </summary>
    static Arrow arrow;
    /// <summary>
    /// Read only by EndPanel, as the template for the game-over card view.
    /// </summary>
    static Show_Card showCard;

    // ------------------------------------------------------------------ prefabs

    public static void RegisterPrefabs()
    {
        // The arrow comes first because UnitPrefab (for 弓兵) and, later, Building copy this field.
        // If it were still null at that point, they would store null.
        arrow = ArrowPrefab();
        vfx = new Dictionary<vxf_name, VFX_Event_trigger>();
        foreach (vxf_name n in System.Enum.GetValues(typeof(vxf_name))) vfx[n] = VfxPrefab(n);
        units = new Dictionary<Character_Name, Character_Base>();
        // Keyed by every Character_Name value, so Build's lookup units[n] finds an entry for each
        // name it loops over.
        foreach (Character_Name n in System.Enum.GetValues(typeof(Character_Name))) units[n] = UnitPrefab(n);
        showCard = ShowCardPrefab();

        // The player's base is layout 0, with towers at y ±1.5. The loop below reads the enemy
        // layouts from Data/Room_Data's Build_type values, and Distinct registers each layout once
        // even when many rooms share it.
        Engine.RegisterPrefab("Build/Team_build", BasePrefab("Team_build", false, 0));
        // The enemy base layouts that Room_Data's rooms name by Build_type.
        foreach (int n in Resources.Load<Room_Data>("Data/Room_Data").room_Info_list.Select(r => r.Build_type).Distinct())
            Engine.RegisterPrefab("Build/Enemy_Build_Type/Team_build_enemy_" + n, BasePrefab("Team_build_enemy_" + n, true, n));

        // Three hand-card kinds are registered here. The commander's card has no registered
        // prefab: CommanderPanel builds it directly in the scene, although the info-panel loop
        // below still registers a panel for Card_Type.Commander.
        Engine.RegisterPrefab("UI/Card/Card_Soilder", CardPrefab<Card_Solider>("Card_Soilder").gameObject);
        Engine.RegisterPrefab("UI/Card/Card_Skill", CardPrefab<Card_Skill>("Card_Skill").gameObject);
        Engine.RegisterPrefab("UI/Card/Card_Build", CardPrefab<Card_Build>("Card_Build").gameObject);
        foreach (Card_Type t in new[] { Card_Type.Solider, Card_Type.Skill, Card_Type.Build, Card_Type.Commander })
            Engine.RegisterPrefab("UI/Card/Card_info_panel/InformationInterface_" + t, InfoPanelPrefab(t));

        // Runs after this class's own prefabs and the shared arrow already exist.
        BattleSkills.RegisterPrefabs();
    }

    /// <summary>
    /// Adds Health to go, plus a HealthBar child of barParent raised barHeight on local y with an
    /// Image fill. The caller sets Owner or Owner_builds afterwards. Units pass 0.7, and buildings
    /// pass their radius plus 0.4.
    /// </summary>
    internal static Health NewHealth(GameObject go, Transform barParent, float barHeight)
    {
        var h = go.AddComponent<Health>();
        var barGo = Obj("HealthBar", barParent);
        barGo.transform.localPosition = new Vector3(0, barHeight, 0);
        var bar = barGo.AddComponent<character_healthBar>();
        bar.fill = Image("Fill", barGo.transform);
        h.bar = bar;
        return h;
    }

    /// <summary>
    /// Each name becomes an Audio_Item loaded from "Audio/&lt;owner&gt;_&lt;name&gt;", so 骑兵 with
    /// "move" loads "Audio/骑兵_move". With no names, go gets only the AudioSource and an empty item
    /// list.
    /// </summary>
    internal static Entity_Audio NewAudio(GameObject go, string owner, params string[] names)
    {
        var source = go.AddComponent<AudioSource>();
        var a = go.AddComponent<Entity_Audio>();
        a.audiosource = source;
        foreach (var n in names) a.Audioitems.Add(new Audio_Item { auido_name = n, clip = Clip("Audio/" + owner + "_" + n) });
        return a;
    }

    /// <summary>One state's sprite sheet on a new child of parent with its art, listed under ca if any: frames cells at
    /// fps, calling target.method on eventFrame; an attack, or a sheet that goes back to Idle, raises attack end when done.</summary>
    internal static SpriteSheetAnimator_SSS Sheet(Transform parent, CharacterAnimator ca, CharacterState state, string art, bool loop,
        Object target = null, string method = null, bool backToIdle = false, int frames = 4, int fps = 8, int eventFrame = 2)
    {
        var go = Obj(state.ToString(), parent);
        // The sprite path is the art folder plus the state name, e.g. "Character/弓兵/Attack".
        go.AddComponent<SpriteRenderer>().sprite = Sprite(art + "/" + state);
        var s = go.AddComponent<SpriteSheetAnimator_SSS>();
        // Frames sit in a single row, so the defaults of 4 frames at 8 fps play one cycle in half
        // a second.
        s.columns = frames;
        s.rows = 1;
        s.framesPerSecond = fps;
        s.is_loop = loop;
        // Any Attack sheet counts as an attack even when it has no event target, and so does any
        // sheet that returns to Idle.
        s.is_attack = state == CharacterState.Attack || backToIdle;
        s.characterAnimator = ca;
        if (target != null)
        {
            // The event fires target.method by name. The listener is persistent, so it stays on
            // the prefab and its copies. Without a target, canTriggerEvent keeps its default and
            // no frame event is set.
            s.anim_event.AddPersistentListener(target, method);
            Set(s, "canTriggerEvent", true);
            s.Event_Frame = eventFrame;
        }
        if (backToIdle)
        {
            // When the sheet ends, the animator is sent back to Idle. This is how the one-shot
            // Skill shots of gun and 林黛玉 units return to standing.
            s.Is_Crow_state = true;
            s.Crow_state = CharacterState.Idle;
        }
        // VfxPrefab passes a null animator, so effect sheets play on their own and are not listed
        // as a unit state.
        ca?.state_sprites.Add(new State_unit { state_sprite = s, state_name = state });
        return s;
    }

    /// <summary>
    /// Puts the arrow's sprite on a Model child instead of the root. RegisterPrefabs calls this
    /// with the defaults, giving speed 1.5 and a hit size of 0.4.
    /// </summary>
    internal static Arrow ArrowPrefab(string name = "Arrow", float attackSize = 0.4f)
    {
        var go = Engine.NewPrefab(name);
        var a = go.AddComponent<Arrow>();
        a.Model = Obj("Model", go.transform);
        a.sprite = a.Model.AddComponent<SpriteRenderer>();
        a.sprite.sprite = Sprite("Character/Arrow");
        a.Speed = 1.5f;
        a.attack_size = attackSize;
        return a;
    }

    /// <summary>
    /// Every call makes a separate prefab whose sprite comes from "Character/&lt;name&gt;", e.g.
    /// "Character/Bullet_机枪". speed and damage_rage are copied onto the Bullet subtype T.
    /// </summary>
    static T BulletPrefab<T>(string name, float speed, float range) where T : Bullet
    {
        var go = Engine.NewPrefab(name);
        go.AddComponent<SpriteRenderer>().sprite = Sprite("Character/" + name);
        var b = go.AddComponent<T>();
        b.speed = speed;
        b.damage_rage = range;
        return b;
    }

    /// <summary>
    /// A one-shot, non-looping sheet under "VFX/&lt;name&gt;". Except for Lighning_smok, each
    /// effect is timed to last 0.5 s.
    /// </summary>
    static VFX_Event_trigger VfxPrefab(vxf_name name)
    {
        var go = Engine.NewPrefab(name.ToString());
        var v = go.AddComponent<VFX_Event_trigger>();
        v.anim = Sheet(go.transform, null, CharacterState.Idle, "VFX/" + name, false);
        v.vxf_Name = name;
        v.Is_Time = name != vxf_name.Lighning_smok;   // the lightning's smoke lasts until its skill hides it
        v.Duration_time = 0.5f;
        return v;
    }

    /// <summary>
    /// A unit: its Character_* component with Data.name, Health with its bar, a collider for its
    /// team layer, its tag, Entity_Audio and a CharacterAnimator with one sprite sheet per state.
    /// </summary>
    static Character_Base UnitPrefab(Character_Name name)
    {
        // The switch picks the Character_* component and any extra setup. The common stats, the
        // collider, health, audio and animation sheets are then added the same way for every name.
        var go = Engine.NewPrefab(name.ToString());
        string art = "Character/" + name;
        Character_Base c;
        string tag = "Solider";
        // Most names load no clips; only the cases that set sounds get Audio_Items.
        string[] sounds = new string[0];
        switch (name)
        {
            case Character_Name.骑兵:
                var rider = go.AddComponent<Character_Rider>();
                rider.Skill_data = new Data_Add("冲锋", 0, 2, 0, 0, 0, 0);
                rider.attack_rage_offset = 0.2f;
                sounds = new[] { "move" };
                c = rider;
                break;
            case Character_Name.弓兵:
                var shoot = go.AddComponent<Character_Shoot>();
                // Archers fire the shared arrow prefab, which therefore must already exist.
                shoot.arrow = arrow;
                tag = "shoot";
                c = shoot;
                break;
            case Character_Name.大盾兵:
                c = go.AddComponent<Character_Shilde>();
                break;
            case Character_Name.詹姆斯军团:
                var james = go.AddComponent<Character_James>();
                james.Impact_value = 1;
                sounds = new[] { "kill" };
                c = james;
                break;
            // 机枪 and 现代步兵 share this setup but get separate bullet prefabs, "Bullet_机枪" and
            // "Bullet_现代步兵". Each fires from a point 0.3 ahead of the body and 0.2 up.
            case Character_Name.机枪:
            case Character_Name.现代步兵:
                var gun = go.AddComponent<Character_Solider>();
                gun.Fight_rage = 0.6f;
                gun.bullet = BulletPrefab<Bullet>("Bullet_" + name, 8, 0.25f);
                gun.shoot_pos = Obj("shoot_pos", go.transform).transform;
                gun.shoot_pos.localPosition = new Vector3(0.3f, 0.2f, 0);
                tag = "shoot";
                c = gun;
                break;
            case Character_Name.丧尸:
                c = go.AddComponent<Character_Zombie>();
                sounds = new[] { "turn" };
                break;
            // 坦克 and 高达 each get their own shell prefab, fired from 0.5 ahead and 0.3 up, and both
            // stay Untagged.
            case Character_Name.坦克:
            case Character_Name.高达:
                var tank = go.AddComponent<Character_Tank>();
                tank.bullet = BulletPrefab<Bullet>("Shell_" + name, 6, 0.3f);
                tank.Shoot_pos = Obj("Shoot_pos", go.transform).transform;
                tank.Shoot_pos.localPosition = new Vector3(0.5f, 0.3f, 0);
                tag = "Untagged";
                c = tank;
                break;
            case Character_Name.挖掘机:
                c = go.AddComponent<Character_Base>();
                tag = "Untagged";
                break;
            case Character_Name.吕布:
                var lvbu = go.AddComponent<Character_LvBu>();
                lvbu.attack_rage_offset = 0.3f;
                lvbu.Skill_rage = 1.5f;
                sounds = new[] { "move" };
                c = lvbu;
                break;
            case Character_Name.奥特曼:
                var ao = go.AddComponent<Character_AoTouMan>();
                ao.Skill_time = 3;
                ao.Skill_Ready_time = 0.5f;
                ao.Exisz_time = 20;
                ao.skill_rage = 5;
                ao.nor_find_rage = 3;
                ao.find_Size = new Vector2(6, 1);
                ao.find_cube_center = new Vector2(3.5f, 0.5f);
                // A two-point line for the beam; its sprite, end cap and shadow are separate
                // children.
                ao.Light_line = Add<LineRenderer>("Light_line", go.transform);
                ao.Light_line.positionCount = 2;
                // The beam sprite and end cap start inactive, while the shadow child starts
                // active.
                ao.Lighy_line_sprite = Obj("Light_sprite", go.transform, false);
                ao.Lighy_line_sprite.AddComponent<SpriteRenderer>().sprite = Sprite(art + "/light");
                ao.Lighy_line_end = Obj("Light_end", go.transform, false);
                ao.Lighy_line_end.AddComponent<SpriteRenderer>().sprite = Sprite(art + "/light_end");
                ao.shader = Obj("Shadow", go.transform);
                ao.shader.AddComponent<SpriteRenderer>().sprite = Sprite(art + "/shadow");
                sounds = new[] { "skill" };
                c = ao;
                break;
            case Character_Name.孙悟空:
                var monkey = go.AddComponent<Character_Monkey_King>();
                c = monkey;
                break;
            case Character_Name.林黛玉:
                var lin = go.AddComponent<Character_LinDaiYu>();
                lin.Fight_rage = 0.8f;
                lin.tree = BulletPrefab<Tree>("Tree", 4, 0.3f);
                lin.shoot_pos = Obj("shoot_pos", go.transform).transform;
                lin.shoot_pos.localPosition = new Vector3(0.3f, 0.3f, 0);
                lin.Pass_Tag = "Solider";
                c = lin;
                break;
            case Character_Name.坤坤:
                var kun = go.AddComponent<Character_Kun>();
                kun.Skill_data = new Data_Add("冲刺", 0, 1, 0, 0, 0, 0);
                kun.Explode_rage = 1.5f;
                kun.kun_auido = Clip("Audio/坤坤_explode");
                c = kun;
                break;
            // These names get the base component, with only an Attack sheet wired to
            // Attack_Action.
            default: // 步兵, 大学生: the plain melee soldier
                c = go.AddComponent<Character_Base>();
                break;
        }
        // Unity throws if a tag is missing from the project's tag list, so "Solider", "shoot" and
        // "Build" must be defined there.
        go.tag = tag;
        c.Data.name = name;
        // These stats are the same for every unit kind and are set after the switch, so they
        // override any value a case might set.
        c.find_enemy_range = 3;
        c.attack_size = 0.4f;
        c.Hid_rage = 0.3f;

        // Every unit has the same 0.25 radius, whatever its size.
        var col = go.AddComponent<CircleCollider2D>();
        col.radius = 0.25f;
        c.circleCollider2D = col;
        // The health bar sits 0.7 above the unit's root.
        c.health = NewHealth(go, go.transform, 0.7f);
        c.health.Owner = c;
        c.entity_audio = NewAudio(go, name.ToString(), sounds);

        // Sheets hang under this Anim child, so hiding or swapping the model never hides the
        // health bar or collider on the root.
        var ca = Add<CharacterAnimator>("Anim", go.transform);
        c.anim = ca;
        // Idle, Walk and Die are the same for all units; only the attack and skill sheets differ
        // by kind below.
        Sheet(ca.transform, ca, CharacterState.Idle, art, true);
        Sheet(ca.transform, ca, CharacterState.Walk, art, true);
        Sheet(ca.transform, ca, CharacterState.Die, art, false);
        // A type switch takes the first case that matches. A kind that derives from a type listed
        // earlier would therefore get that earlier branch.
        switch (c)
        {
            case Character_Shoot s:
                // The archer's attack frame calls shoot_Attack_Action instead of the melee
                // Attack_Action.
                Sheet(ca.transform, ca, CharacterState.Attack, art, false, s, nameof(Character_Shoot.shoot_Attack_Action));
                break;
            case Character_Solider s:
                Sheet(ca.transform, ca, CharacterState.Attack, art, false, s, nameof(Character_Base.Attack_Action));
                // The Skill sheet fires Shoot_Action on its event frame and then goes back to
                // Idle.
                Sheet(ca.transform, ca, CharacterState.Skill, art, false, s, nameof(Character_Solider.Shoot_Action), true);
                break;
            case Character_LinDaiYu s:
                Sheet(ca.transform, ca, CharacterState.Attack, art, false, s, nameof(Character_Base.Attack_Action));
                Sheet(ca.transform, ca, CharacterState.Skill, art, false, s, nameof(Character_LinDaiYu.Shoot_Action), true);
                break;
            case Character_AoTouMan s:
                Sheet(ca.transform, ca, CharacterState.Attack, art, false, s, nameof(Character_Base.Attack_Action));
                // This kind also gets looping Skill and Run sheets, with no frame events on
                // either.
                Sheet(ca.transform, ca, CharacterState.Skill, art, true);
                Sheet(ca.transform, ca, CharacterState.Run, art, true);
                break;
            case Character_LvBu s:
                // The rider's model is the Anim child, the object that holds all its sheets.
                s.model = ca.gameObject;
                Sheet(ca.transform, ca, CharacterState.Attack, art, false, s, nameof(Character_Base.Attack_Action));
                Sheet(ca.transform, ca, CharacterState.Skill, art, true);
                break;
            default:
                Sheet(ca.transform, ca, CharacterState.Attack, art, false, c, nameof(Character_Base.Attack_Action));
                break;
        }
        return c;
    }

    /// <summary>One building of a base (or a prefab, without parent): its Enemy_Build_Base kind, Health, collider, art and arrow.</summary>
    internal static T Building<T>(Transform parent, string name, Build_name role, Vector2 local, float radius) where T : Enemy_Build_Base
    {
        // With a parent, the building is a child placed at local; without one, it is a standalone
        // prefab and local becomes its own position.
        var go = parent != null ? Obj(name, parent) : Engine.NewPrefab(name);
        go.tag = "Build";
        go.transform.localPosition = local;
        var b = go.AddComponent<T>();
        // build_Name selects the sprite "Build/<role>", so every role needs art under that path.
        b.build_value = new Build_Value { build_Name = role };
        var model = Obj("Model", go.transform);
        b.Model_sprite = model.AddComponent<SpriteRenderer>();
        b.Model_sprite.sprite = Sprite("Build/" + role);
        var col = go.AddComponent<CircleCollider2D>();
        col.radius = radius;
        // A bar at radius plus 0.4: 1.2 above the hall (radius 0.8) and 0.9 above a tower (0.5).
        b.health = NewHealth(go, go.transform, radius + 0.4f);
        b.health.Owner_builds = b;
        // All buildings shoot the shared arrow from a point at the top edge of their circle.
        b.arrow = arrow;
        b.shoot_pos = Obj("shoot_pos", go.transform).transform;
        b.shoot_pos.localPosition = new Vector3(0, radius, 0);
        return b;
    }

    /// <summary>
    /// A base (Build/Team_build or an enemy layout): the hall at the base point, two towers in front
    /// (laid out for team 1, Team_Build mirrors them for team 2); the enemy's also has an obstacle
    /// and a granary, and the squads it sends.
    /// </summary>
    static GameObject BasePrefab(string name, bool enemy, int type)
    {
        var go = Engine.NewPrefab(name);
        Team_Build team;
        if (enemy)
        {
            var e = go.AddComponent<Team_Build_Enemy>();
            // Enemy units appear one unit to the left of the base point.
            e.Spawn_pos_offset = new Vector3(-1, 0, 0);
            // Three names with rates that sum to 100. Build gives Spwan_Manager the same three
            // names as its Enemy_Items.
            e.solider_Spwan_Rates = new List<Solider_Spwan_rate>
            {
                new Solider_Spwan_rate { solider_name = Character_Name.步兵, Spwan_rate = 40 },
                new Solider_Spwan_rate { solider_name = Character_Name.弓兵, Spwan_rate = 30 },
                new Solider_Spwan_rate { solider_name = Character_Name.骑兵, Spwan_rate = 30 },
            };
            team = e;
        }
        else team = go.AddComponent<Team_Build>();

        // The hall is centred on the base root and has the largest radius of any building.
        var hall = Building<Character_Main_Build>(go.transform, "Hall", Build_name.主城, Vector2.zero, 0.8f);
        hall.Arrow_Count = 3;
        // Three firing points spread along x at y 0.8: i = 0, 1, 2 gives x = -0.4, 0 and 0.4.
        // Arrow_Count is read back as the loop bound, so changing it changes the number of points.
        for (int i = 0; i < hall.Arrow_Count; i++)
        {
            var p = Obj("shoot_pos_" + i, hall.transform).transform;
            p.localPosition = new Vector3(-0.4f + 0.4f * i, 0.8f, 0);
            hall.shoot_pos_list.Add(p);
        }
        // The two sprites let one prefab serve either team.
        hall.Team_1_sprite = Sprite("Build/主城_1");
        hall.Team_2_sprite = Sprite("Build/主城_2");
        team.All_Build_list.Add(hall);

        // Layout n spreads the towers a little wider: the layouts only differ in their towers' lanes.
        float lane = 1.5f + 0.25f * type;
        // Both towers stand 3 ahead of the hall. Layout 2 gives lane 2.0, so its towers sit at (3,
        // 2) and (3, -2).
        foreach (var y in new[] { lane, -lane })
        {
            var tower = Building<Characher_Defand_Build>(go.transform, y > 0 ? "Tower_up" : "Tower_down", Build_name.防御塔, new Vector2(3, y), 0.5f);
            tower.Team_1_sprite = Sprite("Build/防御塔_1");
            tower.Team_2_sprite = Sprite("Build/防御塔_2");
            team.All_Build_list.Add(tower);
        }
        if (enemy)
        {
            // Only enemy bases add the obstacle, 5 ahead on the centre line, and the granary
            // behind and below.
            team.All_Build_list.Add(Building<Character_Obstacle_Build>(go.transform, "Obstacle", Build_name.拒马, new Vector2(5, 0), 0.4f));
            team.All_Build_list.Add(Building<Character_CostStack_Build>(go.transform, "Granary", Build_name.粮仓, new Vector2(1.5f, -2.5f), 0.5f));
        }
        return go;
    }

    /// <summary>A hand card: its Card_* component and the Player_Card that shows and plays it.</summary>
    static T CardPrefab<T>(string name) where T : Card_Base
    {
        var go = Engine.NewPrefab(name);
        // Starts at (960, 120), the same position as the Card_Slot that Build places in the bottom
        // bar.
        go.transform.position = new Vector3(960, 120, 0);
        var c = go.AddComponent<T>();
        // The card image is the card's face, and the rest of the card UI hangs off the same
        // object.
        c.card = PlayerCard(go, Image("Card_image", go.transform));
        c.card.Card_offset = new Vector2(0, 150);
        return c;
    }

    /// <summary>The Player_Card of a card object: its face, name, cost, cooldown mask and seconds, and lock mask.</summary>
    static Player_Card PlayerCard(GameObject go, Image face)
    {
        var p = go.AddComponent<Player_Card>();
        p.Card_image = face;
        p.Card_name_txt = Text("Card_name", go.transform);
        p.Cost_txt = Text("Cost", go.transform);
        // The cooldown mask, cooldown text and lock mask all start hidden. The card starts showing
        // only its face, name and cost.
        p.CD_mask = Image("CD_mask", go.transform, false);
        p.CD_txt = Text("CD", go.transform);
        p.CD_txt.gameObject.SetActive(false);
        p.Lock_mask = Image("Lock_mask", go.transform, false).gameObject;
        return p;
    }

    /// <summary>The card detail panel that Panel_manager loads for a card type.</summary>
    static GameObject InfoPanelPrefab(Card_Type type)
    {
        var go = Engine.NewPrefab("InformationInterface_" + type);
        var panel = go.AddComponent<Card_Info_panel>();
        // Parses the card type's name as a Panel_name. Each of Solider, Skill, Build and Commander
        // must also be a Panel_name, or Enum.Parse throws.
        panel.panelName = (Panel_name)System.Enum.Parse(typeof(Panel_name), type.ToString());
        panel.ui_audio = Clip("Audio/ui_close");
        // Solider maps to Soldier, Skill to Spell and Build to Building; any other type, Commander
        // here, falls through to Generals.
        var itemType = type == Card_Type.Solider ? ItemType.Soldier : type == Card_Type.Skill ? ItemType.Spell
            : type == Card_Type.Build ? ItemType.Building : ItemType.Generals;
        // The detail layout comes from MenuScene, so the battle and menu panels share one layout
        // per item type.
        panel.cardInformation = MenuScene.Details(go, itemType);
        return go;
    }

    static Show_Card ShowCardPrefab()
    {
        var go = Engine.NewPrefab("Show_Card");
        var s = go.AddComponent<Show_Card>();
        // The Image sits on the root itself rather than on a child, with the text as the only
        // child.
        s.card_image = go.AddComponent<Image>();
        s.exp_txt = Text("exp", go.transform);
        return s;
    }

    // ------------------------------------------------------------------ the scene

    public static void Build()
    {
        // Everything in the scene hangs under this root, which includes the canvas.
        var root = Obj("Battle").transform;

        // Camera: starts over the own half; the tutorial pans it by Cur_map_Radious each way.
        var camGo = Obj("Main Camera", root);
        camGo.tag = "MainCamera";
        camGo.AddComponent<Camera>();
        // x = -4 is half of a map radius to the left, on the own side of the Team_1 base, which is
        // at x = -11.
        camGo.transform.position = new Vector3(-4, 0, -10);
        Set(camGo.AddComponent<Camare_Manager>(), "Cur_map_Radious", 4f);

        // Terrain: Mana_manager sets their sprites from the room's ground type.
        var map = Obj("Map", root).transform;
        // Each is a bare renderer with no sprite; they go into Mana_manager's one-element lists
        // below.
        var background = Add<SpriteRenderer>("Background", map);
        var foreground = Add<SpriteRenderer>("Foreground", map);

        var canvas = Obj("Canvas", root).transform;
        var ui = Obj("Battle_UI", canvas).transform;

        // Mana_manager: level, timer and weather.
        var manaGo = Obj("Mana_manager", root);
        var mana = manaGo.AddComponent<Mana_manager>();
        mana.enemy_build_data = Resources.Load<Enemy_Build_Data>("Data/Enemy_Build_Data");
        mana.Room_Data = Resources.Load<Room_Data>("Data/Room_Data");
        mana.commander_name = Commander_name.马超;
        mana.txt = Text("FPS", ui);
        mana.Room_name_txt = Text("Room_name", ui);
        mana.Game_time_txt = Text("Game_time", ui);
        // Rain starts inactive, and the fog Animator child is inactive as well.
        mana.rain_part = Obj("Rain", map, false);
        mana.rain_part.AddComponent<SpriteRenderer>().sprite = Sprite("VFX/rain");
        mana.mask_anim = Add<Animator>("Fog_mask", map, false);
        mana.audioSource_rain = Audio(Obj("Rain_audio", manaGo.transform));
        mana.audioSource_light = Audio(Obj("Lightning_audio", manaGo.transform));
        mana.clip = Clip("Audio/rain");
        // Two thunder clips are listed for the lightning audio source to draw from.
        mana.light_audios = new List<AudioClip> { Clip("Audio/thunder_1"), Clip("Audio/thunder_2") };
        mana.background = new List<SpriteRenderer> { background };
        mana.fowground = new List<SpriteRenderer> { foreground };

        // Battal_manager: where the two bases stand.
        var battal = Add<Battal_manager>("Battal_manager", root);
        // The bases stand at x = -11 and 11 with y = -0.5. Main_build_poing keeps team 1 at index
        // 0 and team 2 at index 1.
        var p1 = Obj("Team_1_point", battal.transform).transform;
        p1.position = new Vector3(-11, -0.5f, 0);
        var p2 = Obj("Team_2_point", battal.transform).transform;
        p2.position = new Vector3(11, -0.5f, 0);
        battal.Main_build_poing = new[] { p1, p2 };

        // This is the object that plays the error clip.
        var gameData = Add<GameData_manager>("GameData_manager", root);
        gameData.erro_audio = Clip("Audio/error");

        // Spwan_Manager: a unit prefab per Character_Name for both sides, the enemy roster, the effects.
        var spawn = Add<Spwan_Manager>("Spwan_Manager", root);
        // Both sides get the same prefab objects in Enum.GetValues order, so an index in either
        // list matches the other.
        foreach (Character_Name n in System.Enum.GetValues(typeof(Character_Name)))
        {
            spawn.spwan_list_Solider.Add(units[n]);
            spawn.spwan_list_Solider_enemy.Add(units[n]);
        }
        foreach (var n in new[] { Character_Name.步兵, Character_Name.弓兵, Character_Name.骑兵 })
            spawn.Enemy_Items.Add(new Charater_Item_Data { name = n, Data_base = new Data_Base(), data_Adds = new List<Data_Add>() });
        // Building and commander prefabs come from BattleSkills instead of this class.
        spawn.spwan_list_Builde = BattleSkills.BuildPrefabs();
        spawn.Spwan_Commander_list = BattleSkills.CommanderPrefabs();
        // Effects are listed in the dictionary's enumeration order.
        spawn.VFX_list = new List<VFX_Event_trigger>(vfx.Values);
        spawn.count_solider = Text("count_solider", ui);

        // Skill_Manager: the spells sit on it (BattleSkills); its audio plays the spells', buildings' and generals' sounds.
        var skills = Add<Skill_Manager>("Skill_Manager", root);
        // Clips load as "Audio/Skill_<name>", e.g. "Audio/Skill_coin" and "Audio/Skill_马超".
        skills.skill_audio = NewAudio(skills.gameObject, "Skill", "coin", "cost", "马超", "甘宁", "郭嘉", "黄月英", "邓艾", "蔡文姬");

        // Audio_Manager: battle music and UI effects.
        var audioGo = Obj("Audio_Manager", root);
        var audio = audioGo.AddComponent<Audio_Manager>();
        audio.Bgm_source = Audio(Obj("BGM", audioGo.transform));
        audio.SFX_source = Audio(Obj("SFX", audioGo.transform));
        audio.Bgm_clip = Clip("Audio/battle");

        // The food panel.
        var costGo = Obj("Cost_panel", ui);
        // Set in screen pixels, like the cards, which suggests a 1920×1080 canvas layout.
        costGo.transform.position = new Vector3(200, 1000, 0);
        var cost = costGo.AddComponent<Cost_panel>();
        cost.InSide_Cost_txt = Text("InSide_Cost", costGo.transform);
        cost.OutSide_Cost_txt = Text("OutSide_Cost", costGo.transform);
        cost.Speed_txt = Text("Speed", costGo.transform);
        cost.Coin_txt = Text("Coin", costGo.transform);

        // The bottom bar: the hand (Card_Slot) and the commander slot.
        var bottom = Add<Animator>("Bottom_panel", ui);
        // The slot and every registered card prefab share the position (960, 120).
        var slot = Obj("Card_Slot", bottom.transform);
        slot.transform.position = new Vector3(960, 120, 0);
        // The manager sits on the root; it reaches the hand only through Card_Slot.
        var cards = Add<Card_Manager>("Card_Manager", root);
        cards.Card_Slot = slot;
        // Three preset common-rarity soldier cards, 步兵, 弓兵 and 骑兵, with fixed numeric arguments.
        cards.test_list = new List<ConfirmCard>
        {
            new ConfirmCard(ItemType.Soldier, "步兵", 1, 1, ItemRarity.Common),
            new ConfirmCard(ItemType.Soldier, "弓兵", 1, 3, ItemRarity.Common),
            new ConfirmCard(ItemType.Soldier, "骑兵", 1, 2, ItemRarity.Common),
        };
        // All three data assets load by fixed Resources paths, so renaming them there breaks this
        // wiring.
        cards.Solider_data = Resources.Load<Character_Data>("Data/Character_Data");
        cards.Skill_data = Resources.Load<Skill_Data>("Data/Skill_Data");
        cards.Build_Data = Resources.Load<Build_Data>("Data/Build_Data");

        // TeachPanel needs the commander panel's card and skill objects, so this has to be built
        // before the panels.
        var cmdPanel = CommanderPanel(bottom.transform);

        // The aim line that a dragged card draws.
        LineManager(root, bottom);

        // The pause button and the panels.
        var panels = Add<Panel_manager>("Panel_manager", canvas);
        // Every panel starts inactive, and each one's panelName is how Panel_manager tells them
        // apart.
        var win = WinPanel(panels.transform);
        var over = OverPanel(panels.transform);
        var pause = PausePanel(panels.transform);
        var teach = TeachPanel(panels.transform, costGo, slot, cmdPanel);
        var hide = HidePanel(panels.transform);
        panels.panel_list.AddRange(new Panel_Base[] { win, over, pause, teach, hide });
        // The game-over panel is held in its own field rather than in panel_list.
        panels.end_panel = EndPanel(panels.transform);
        // The pause button calls Open_panel on the pause panel.
        Button("Button_pause", ui, pause, nameof(Pause_Panel.Open_panel));

        BattleSkills.Build(skills);
    }

    static Commander_Panel CommanderPanel(Transform parent)
    {
        // The commander card and its skill card share the screen position (1700, 120). The skill
        // card starts hidden.
        var go = Obj("Commander_Panel", parent);
        var panel = go.AddComponent<Commander_Panel>();

        // The commander card: its portrait is the card face, hidden once the commander is out.
        var cmdGo = Obj("Commander_Card", go.transform);
        cmdGo.transform.position = new Vector3(1700, 120, 0);
        panel.Commander_Icon = cmdGo.AddComponent<Image>();
        panel.commander = cmdGo.AddComponent<Card_Commander>();
        panel.commander.card = PlayerCard(cmdGo, panel.Commander_Icon);
        // The lock mask made by PlayerCard is an Image's object, so GetComponent<Image> finds that
        // Image.
        panel.lock_mask = panel.commander.card.Lock_mask.GetComponent<Image>();

        // The commander's skill card, shown once the commander is out.
        var skillGo = Obj("Commander_Skill", go.transform, false);
        // The skill object carries both Commander_Skill_cmd and a Card_Skill, and its icon doubles
        // as the card face.
        skillGo.transform.position = new Vector3(1700, 120, 0);
        var cmdSkill = skillGo.AddComponent<Commander_Skill_cmd>();
        cmdSkill.Skill_Icon = skillGo.AddComponent<Image>();
        panel.skill_Icon = cmdSkill.Skill_Icon;
        cmdSkill.skill = skillGo.AddComponent<Card_Skill>();
        panel.skill = cmdSkill.skill;
        cmdSkill.skill.card = PlayerCard(skillGo, cmdSkill.Skill_Icon);
        panel.Skill_Card = cmdSkill;

        // The skill's cost badge.
        panel.cmd_cost_anim = Add<Animator>("Cmd_cost", go.transform, false);
        // The cost text sits under the inactive badge animator, so it is hidden along with the
        // badge.
        panel.cmd_cost_txt = Text("Cmd_cost_txt", panel.cmd_cost_anim.transform);
        return panel;
    }

    static Line_manager LineManager(Transform root, Animator bottom)
    {
        var go = Obj("Line_manager", root);
        var line = go.AddComponent<Line_manager>();
        line.Card_line = Add<LineRenderer>("Card_line", go.transform);
        // Eleven points for the drag curve.
        line.Card_line.positionCount = 11;
        // Line_manager shows line_material_green outside the zone and line_material_red inside it, so the
        // scene holds the red material in the green-named field and the green one in the red-named field.
        line.line_material_red = new Material { name = "Line_green" };
        line.line_material_green = new Material { name = "Line_red" };
        // The arrow head holds both a green and a red sprite as siblings.
        line.Arrow_head = Obj("Arrow_head", go.transform);
        line.arrow_icon_green = Add<SpriteRenderer>("Arrow_green", line.Arrow_head.transform);
        line.arrow_icon_green.sprite = Sprite("UI/arrow_green");
        line.arrow_icon_red = Add<SpriteRenderer>("Arrow_red", line.Arrow_head.transform);
        line.arrow_icon_red.sprite = Sprite("UI/arrow_red");
        line.floow = Obj("Follow", go.transform).transform;
        // Both range markers start inactive and share the sprite "UI/rage_line".
        line.small_Rage_line = Obj("Small_rage_line", go.transform, false);
        line.small_Rage_line.AddComponent<SpriteRenderer>().sprite = Sprite("UI/rage_line");
        line.midel_Rage_line = Obj("Midel_rage_line", go.transform, false);
        line.midel_Rage_line.AddComponent<SpriteRenderer>().sprite = Sprite("UI/rage_line");
        // The line is drawn half a unit above the follow point.
        line.line_offset = new Vector3(0, 0.5f, 0);
        line.Bottom_anim = bottom;
        return line;
    }

    static Panel_LevelWin WinPanel(Transform parent)
    {
        // Starts inactive, like every other panel.
        var go = Obj("Panel_LevelWin", parent, false);
        var p = go.AddComponent<Panel_LevelWin>();
        p.panelName = Panel_name.win_panel;
        p.wine_auido = Clip("Audio/win");
        // These text fields are set by name through Set instead of by direct assignment.
        Set(p, "text_LevelName", Text("text_LevelName", go.transform));
        Set(p, "text_GetCoin", Text("text_GetCoin", go.transform));
        Set(p, "text_CostFood", Text("text_CostFood", go.transform));
        Set(p, "text_Time", Text("text_Time", go.transform));
        Button("Button_back", go.transform, p, nameof(Panel_LevelWin.Back_Main_Scence));
        return p;
    }

    static Panel_LevelOver OverPanel(Transform parent)
    {
        // Wired like the win panel, but its button calls Exit_Game.
        var go = Obj("Panel_LevelOver", parent, false);
        var p = go.AddComponent<Panel_LevelOver>();
        p.panelName = Panel_name.over_panel;
        Set(p, "text_LevelName", Text("text_LevelName", go.transform));
        Set(p, "text_CostFood_Sum", Text("text_CostFood_Sum", go.transform));
        Set(p, "text_CostFood_Reduce", Text("text_CostFood_Reduce", go.transform));
        Set(p, "text_CostFood_Cur", Text("text_CostFood_Cur", go.transform));
        Button("Button_exit", go.transform, p, nameof(Panel_LevelOver.Exit_Game));
        return p;
    }

    static Pause_Panel PausePanel(Transform parent)
    {
        var go = Obj("Pause_Panel", parent, false);
        var p = go.AddComponent<Pause_Panel>();
        p.panelName = Panel_name.pause_panel;
        // Text used by the pause panel's retreat option, next to the retreat and continue buttons.
        p.reduce_cost = Text("reduce_cost", go.transform);
        Button("Button_retreat", go.transform, p, nameof(Pause_Panel.Exit_game));
        Button("Button_continue", go.transform, p, nameof(Pause_Panel.Continue_btn));
        return p;
    }

    static Teach_Panel TeachPanel(Transform parent, GameObject costPanel, GameObject slot, Commander_Panel cmd)
    {
        var go = Obj("Teach_Panel", parent, false);
        var p = go.AddComponent<Teach_Panel>();
        p.panelName = Panel_name.Teach_panel;
        p.Mask = Image("Mask", go.transform, false).gameObject;
        p.obstacel_Mask = Image("Obstacle_mask", go.transform, false).gameObject;
        // The swipe hint and the "点击继续" text take the player's swipe and tap.
        p.Slider_tip = Button("Slider_tip", go.transform, active: false).gameObject;
        // The swipe hint, the commander trigger and the skip text all call Complic_action, passing
        // "Slide", "Comd" and "Drag" respectively. The step names must match what Complic_action
        // checks.
        p.Slider_tip.GetComponent<Button>().onClick.AddPersistentListener(p, nameof(Teach_Panel.Complic_action), "Slide");
        p.Arrow_tip = Image("Arrow_tip", go.transform, false).gameObject;
        p.Arrow_tip_2 = Image("Arrow_tip_2", go.transform, false).gameObject;
        // Only this second arrow hint has a fixed position, above the hand at (960, 300).
        p.Arrow_tip_2.transform.position = new Vector3(960, 300, 0);
        p.Drag_Card_anim = Image("Drag_Card_anim", go.transform, false).gameObject;
        p.Cost_panel = costPanel;
        p.Card_Slot = slot;
        p.Commader_Icon = cmd.Commander_Icon.gameObject;
        p.Commander_Skill = cmd.Skill_Card.gameObject;
        var trigger = Button("Comd_trigger", go.transform, active: false);
        trigger.onClick.AddPersistentListener(p, nameof(Teach_Panel.Complic_action), "Comd");
        p.comd_trigger = trigger.gameObject;
        p.Teach_text = Text("Teach_text", go.transform);
        p.Teach_text.gameObject.SetActive(false);
        // The skip text gets its own Button and starts hidden.
        p.skip_text = Text("Skip_text", go.transform, "点击继续").gameObject;
        p.skip_text.AddComponent<Button>().onClick.AddPersistentListener(p, nameof(Teach_Panel.Complic_action), "Drag");
        p.skip_text.SetActive(false);
        return p;
    }

    static Hide_Level_tip HidePanel(Transform parent)
    {
        var go = Obj("Hide_Level_tip", parent, false);
        var p = go.AddComponent<Hide_Level_tip>();
        // Same pattern as the win panel: inactive, with a back button that calls Back_Main_Scence.
        p.panelName = Panel_name.Hide_level;
        p.txt = Text("txt", go.transform);
        Button("Button_back", go.transform, p, nameof(Hide_Level_tip.Back_Main_Scence));
        return p;
    }

    static Panel_GameOver EndPanel(Transform parent)
    {
        var go = Obj("Panel_GameOver", parent, false);
        var p = go.AddComponent<Panel_GameOver>();
        p.wine_audio = Clip("Audio/win");
        Set(p, "text_AllGameTiem", Text("text_AllGameTiem", go.transform));
        Set(p, "text_AllLotteryCount", Text("text_AllLotteryCount", go.transform));
        Set(p, "text_AllCaptureCityCount", Text("text_AllCaptureCityCount", go.transform));
        Set(p, "text_AllCostFood", Text("text_AllCostFood", go.transform));
        // The win and lose images both start hidden.
        Set(p, "image_Win", Image("image_Win", go.transform, false).gameObject);
        Set(p, "image_Lose", Image("image_Lose", go.transform, false).gameObject);
        var view = Add<Card_View_panel>("Card_View", go.transform, false);
        view.Card_Contain = Obj("Card_Contain", view.transform).transform;
        // The card view uses the Show_Card prefab from RegisterPrefabs, so showCard must be set
        // before Build runs.
        view.show_card = showCard;
        p.card_view = view;
        // One button opens the card view and the other calls SwichScene.
        Button("Button_cards", go.transform, p, nameof(Panel_GameOver.show_card_view));
        Button("Button_back", go.transform, p, nameof(Panel_GameOver.SwichScene));
        return p;
    }
}
