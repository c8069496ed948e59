/*
 * Central spawner singleton. Inite_spwan loads character and build data from Resources and
 * rescales each enemy entry's base stats to the level tables. The Spawn methods then fetch prefabs
 * from the pool, place them, initialise them against the opposing team's Team_Build, count them,
 * and add characters to Active_Character. Cur_Commander holds a single commander that each
 * Spawn_Commander replaces, and once Frozen_All_Character sets Is_Frozen every spawn method
 * returns early.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Spwan_Manager : SigleManger_Mono<Spwan_Manager>
{
    /// <summary>
    /// Every character created by the Spawn methods; wide-area skills and freezing read this list.
    /// </summary>
    public List<Character_Base> Active_Character;
    private Character_Data character_data;

    /// <summary>
    /// Friendly prefabs, looked up by Data.name.
    /// </summary>
    public List<Character_Base> spwan_list_Solider;
    /// <summary>
    /// Enemy prefabs, taken by the integer value of Character_Name instead of a search.
    /// </summary>
    public List<Character_Base> spwan_list_Solider_enemy;
    public List<Character_Build_Base> spwan_list_Builde;
    public List<Commander_Base> Spwan_Commander_list;


    public List<Charater_Item_Data> charater_Item_Datas;
    public List<Charater_Item_Data> Enemy_Items;
    public List<Build_item_data> Build_Item_list;
    public Commander_Base Cur_Commander;

    /// <summary>
    /// Incremented for every character and building spawned here, and its value is shown in
    /// count_solider.
    /// </summary>
    public int enemy_Count;
    public GameObject Explode_prefab;
    public bool Is_Frozen;

    public List<VFX_Event_trigger> VFX_list;
    public Text count_solider;
    /// <summary>
    /// Must run before any spawn, since it fills the data lists and creates Active_Character.
    /// </summary>
    public void Inite_spwan(int Lv)
    {
        character_data = Resources.Load<Character_Data>("Data/Character_Data");
        charater_Item_Datas = character_data.charater_Data_list;
        var build_load = Resources.Load<Build_Data>("Data/Build_Data");
        Build_Item_list = build_load.build_data_list;
        Active_Character = new List<Character_Base>();
        Is_Frozen = false;

        if (character_data == null)
        {
            Debug.Log("data_null");
        }
        if (character_data.lv_Data_Lists == null)
        {
            Debug.Log("null");
        }
        // Lv picks one level row, and each stat's Cur_Data_Lv then indexes that row's table, so a
        // speed Cur_Data_Lv of 2 reads speed_lv[2].
        var lv_Data = new Lv_Data_List(character_data.lv_Data_Lists[Lv]);
        foreach (var enemy in Enemy_Items)
        {
            // The spawn count comes from the character entry with the same name.
            var data = charater_Item_Datas.Find(i => i.name == enemy.name);
            
            enemy.Spwan_Count = data.Spwan_Count;
            enemy.Data_Lv = Lv;
            Debug.Log(data.name.ToString());
            var new_Base = new Data_Base(data.Data_base);
            new_Base.Speed.Value = lv_Data.speed_lv[(int)new_Base.Speed.Cur_Data_Lv];
            new_Base.Health_Value.Value = lv_Data.health_lv[(int)new_Base.Health_Value.Cur_Data_Lv];
            new_Base.Attack_Value.Value = lv_Data.Attack_lv[(int)new_Base.Attack_Value.Cur_Data_Lv];
            new_Base.Attack_CD.Value = lv_Data.AtkCD_lv[(int)new_Base.Attack_CD.Cur_Data_Lv];
            new_Base.Attack_Rage.Value = lv_Data.Atkrage_lv[(int)new_Base.Attack_Rage.Cur_Data_Lv];
            enemy.Data_base = new_Base;
        }
    }
    /// <summary>
    /// Spawns one unit at the exact point, ignoring Spwan_Count and the formation. It returns null
    /// when the data list is empty, spawning is frozen or no prefab matches.
    /// </summary>
    public Character_Base Spawn_Character_return(Vector2 spawn_pos, Character_Name name, int Team, Data_Add Value = null)
    {
        if (charater_Item_Datas.Count < 1 || Is_Frozen)
        {
            return null;
        }
        var character_data = charater_Item_Datas.Find(i => i.name == name);

        var solider = spwan_list_Solider.Find(i => i.Data.name == name);
        if (solider == null)
        {
            return null;
        }
        // The build passed in is the opposing team's: team 1 gets team_Builds[1], and any other
        // team gets team_Builds[0].
        int new_team = Team == 1 ? 2 : 1;
        Team_Build build = Battal_manager.Instance.team_Builds[new_team - 1];
        
        var newInstance = SigleManger<PoolManager>.instatnce.spwnObj(solider, solider.name); // prefab可为基本粒子类型，也可为GameObject类型
        newInstance.transform.position = spawn_pos;
        newInstance.Inite_character(Team, build, character_data, Value);


        Update_solider_count(1);
        Active_Character.Add(newInstance);
        return newInstance;
    }
    /// <summary>
    /// Spawns a whole squad of Spwan_Count units at the formation points from Solider_queue.
    /// </summary>
    public void Spawn_Character(Vector2 spawn_pos, Character_Name name, int Team, Data_Add Value = null)
    {
        if (charater_Item_Datas.Count < 1 || Is_Frozen)
        {
            return;
        }
        var character_data = charater_Item_Datas.Find(i => i.name == name);

        var solider = spwan_list_Solider.Find(i => i.Data.name == name);
        if (solider == null)
        {
            return;
        }
        int new_team = Team == 1 ? 2 : 1;
        Team_Build build = Battal_manager.Instance.team_Builds[new_team - 1];
        List<Vector2> solider_pos = Solider_queue.instatnce.Find_Creat_pos(character_data.name,
            character_data.Spwan_Count, spawn_pos, Team);
        // Needs at least Spwan_Count points from the layout.
        for (int i = 0; i < character_data.Spwan_Count; i++)
        {
            var newInstance = SigleManger<PoolManager>.instatnce.spwnObj(solider, solider.name); // prefab可为基本粒子类型，也可为GameObject类型

            newInstance.transform.position = solider_pos[i];
            
            newInstance.Inite_character(Team, build, character_data, Value);
            
            Update_solider_count(1);
            Active_Character.Add(newInstance);
        }
    }
    /// <summary>
    /// Like Spawn_Character_return, it creates one unit at the exact point and returns it to the
    /// caller.
    /// </summary>
    public Character_Base Spawn_Character(Vector2 spawn_pos, Character_Name name, int Team, int spwan_count, Data_Add Value = null)
    {
        if (charater_Item_Datas.Count < 1 || Is_Frozen)
        {
            return null;
        }
        var character_data = charater_Item_Datas.Find(i => i.name == name);

        var solider = spwan_list_Solider.Find(i => i.Data.name == name);
        if (solider == null)
        {
            return null;
        }
        int new_team = Team == 1 ? 2 : 1;
        Team_Build build = Battal_manager.Instance.team_Builds[new_team - 1];

        var newInstance = SigleManger<PoolManager>.instatnce.spwnObj(solider, solider.name); // prefab可为基本粒子类型，也可为GameObject类型

        newInstance.transform.position = spawn_pos;

        newInstance.Inite_character(Team, build, character_data, Value);


        Update_solider_count(1);
        Active_Character.Add(newInstance);
        return newInstance;
    }
    /// <summary>
    /// Spawns a squad from the level-scaled Enemy_Items, so spwan_list_Solider_enemy must be
    /// ordered like Character_Name.
    /// </summary>
    public void Spwan_Enemy(Vector2 spawn_pos, Character_Name name, int Team)
    {
        if (Enemy_Items.Count < 1 || Is_Frozen)
        {
            return;
        }
        var enemy_data = Enemy_Items.Find(i => i.name == name);
        var entity = spwan_list_Solider_enemy[(int)name];
        if (entity == null)
        {
            return;
        }
        int new_team = Team == 1 ? 2 : 1;
        Team_Build build = Battal_manager.Instance.team_Builds[new_team - 1];
        List<Vector2> solider_pos = Solider_queue.instatnce.Find_Creat_pos(enemy_data.name,
            enemy_data.Spwan_Count, spawn_pos, Team);
        for (int i = 0; i < enemy_data.Spwan_Count; i++)
        {
            var newInstance = SigleManger<PoolManager>.instatnce.spwnObj(entity, entity.name); // prefab可为基本粒子类型，也可为GameObject类型

            newInstance.transform.position = solider_pos[i];
            newInstance.Inite_character(Team, build, enemy_data, null);
            Update_solider_count(1);
            Active_Character.Add(newInstance);
        }
    }
    /// <summary>
    /// Buildings are counted but not added to Active_Character, so freezing and the field wipe do
    /// not reach them through that list.
    /// </summary>
    public Character_Build_Base Spwan_Build(Vector2 spawn_pos, Build_name name, int Team)
    {
        if (Build_Item_list.Count < 1 || Is_Frozen)
        {
            return null;
        }
        var build_lv_data = Build_Item_list.Find(i => i.build_name == name);
        var entity = spwan_list_Builde.Find(i => i.build_Item_Data.build_name == name);
        if (entity == null)
        {
            return null;
        }
        
        int new_team = Team == 1 ? 2 : 1;
        Team_Build build = Battal_manager.Instance.team_Builds[new_team - 1];
        var newInstance = SigleManger<PoolManager>.instatnce.spwnObj(entity, entity.name); // prefab可为基本粒子类型，也可为GameObject类型

        newInstance.transform.position = spawn_pos;

        (newInstance as Character_Build_Base).Inite_character(Team, build, build_lv_data);
        Update_solider_count(1);

        return newInstance as Character_Build_Base;
    }
    /// <summary>
    /// Loads the commander prefab from Resources by a path built from the name and instantiates it
    /// outside the pool. The previous Cur_Commander is destroyed only after the new one is
    /// initialised.
    /// </summary>
    public void Spawn_Commander(Vector2 spawn_pos, Commander_name name, int Team, Cmd_Card_Data data,Card_Base Card_Owner)
    {
        if (Spwan_Commander_list.Count < 1 || Is_Frozen)
        {
            return;
        }
        var cmd_entity = Spwan_Commander_list.Find(i => i.cmd_name == name);
        // The name goes at the end of the path, so a name X loads Character/Commander/Commander_X.
        var cur_commander = Resources.Load<Commander_Base>("Character/Commander/Commander_" + name.ToString());
        if (cur_commander == null)
        {
            Debug.Log("Character/Commander/Commander_/" + name.ToString());
            return;
        }
        int new_team = Team == 1 ? 2 : 1;
        Team_Build build = Battal_manager.Instance.team_Builds[new_team - 1];
        var newInstance = Instantiate(cur_commander);
        newInstance.transform.position = spawn_pos;
        newInstance.Inite_Commander(data, Card_Owner);

        // Only one commander exists at a time, and the old object is destroyed rather than pooled.
        if (Cur_Commander!=null)
        {
            Destroy(Cur_Commander.gameObject);
        }
        Cur_Commander = newInstance;
    }
    /// <summary>
    /// Takes the effect prefab from VFX_list by name and spawns it through the pool under the
    /// name's string.
    /// </summary>
    public GameObject Spwan_VFX(Vector2 spawn_pos,vxf_name name)
    {
        if (Is_Frozen)
        {
            return null;
        }
        var vfx_item = VFX_list.Find(i => i.vxf_Name == name);
        var newInstance = SigleManger<PoolManager>.instatnce.spwnObj(vfx_item.gameObject, name.ToString());
        newInstance.transform.position = spawn_pos;
        return newInstance;
    }
    /// <summary>
    /// The flag is set first so no further spawns happen, then Forzen is called on each listed
    /// character.
    /// </summary>
    public void Frozen_All_Character()
    {
        Is_Frozen = true;
        foreach (var item in Active_Character)
        {
            item.Forzen();
        }
    }
    /// <summary>
    /// Spawns one squad of that type for team 1 at the fixed point (-10.3, -0.5).
    /// </summary>
    public void Spawn_test()
    {
        Spawn_Character(new Vector3(-10.3f, -0.5f, 0f), Character_Name.步兵, 1, null);
    }
    /// <summary>
    /// Adds num to the running count and rewrites the label at once.
    /// </summary>
    public void Update_solider_count(int num)
    {
        enemy_Count += num;
        count_solider.text = enemy_Count.ToString();
    }
}
