/*
 * Tracks the battle's food economy with two pools: OutSide_Cost is reserve stock loaded from the
 * save, and InSide_Cost is what the player can spend. Once Game_Start has set is_Inite, Update
 * moves one point from reserve to spendable on a timer whose speed other code can raise or lower.
 * Spending and checks work only on the spendable pool. Every change is broadcast through
 * EventManager events so the UI can refresh.
 */
using UnityEngine;

public class GameData_manager : SigleManger_Mono<GameData_manager>
{
    public int OutSide_Cost ;
    public int InSide_Cost;
    public int Coin;

    public bool is_Inite;
    float last_time;
    float defaut_add_cd  ;
    public  float defaut_add_Count ;
    public bool newgame;
    public int All_Reduce_Cost;
    public AudioClip erro_audio;


    //从文件中获取初始数据
    public  void Game_Start()
    {   
        newgame = SigleManger_Mono<Mana_manager>.Instance.Is_newGame;
        // Removing the handler before adding it keeps a repeated Game_Start from subscribing
        // old_game twice.
        SigleManger<EventManager>.instatnce.RemoveEvent("old_game",old_game);
        SigleManger<EventManager>.instatnce.AddEvent("old_game",old_game);

        if(PersistentSingleton<ArchiveDataManager>.Instance!=null)
        {

            // Without an ArchiveDataManager instance, OutSide_Cost keeps whatever value it already
            // had.
            OutSide_Cost = PersistentSingleton<ArchiveDataManager>.Instance.GetCurrentCount_Food();
        }
        InSide_Cost = 0;
        last_time = Time.time;
        defaut_add_cd=1;
        defaut_add_Count =1;
        is_Inite = true;
        SigleManger<EventManager>.instatnce.InvokEvent("inite_UI_Data");
    }

    public void Up_defaut_add_Count(float  value )
    {
         defaut_add_Count += value;
         SigleManger<EventManager>.instatnce.InvokEvent("Change_speed",defaut_add_Count);
        
    }

    public void Down_defaut_add_Count(float  value )
    {
         defaut_add_Count-= value;
         SigleManger<EventManager>.instatnce.InvokEvent("Change_speed",defaut_add_Count);
        
    }


    void Update()
    {
        // 开局后每 defaut_add_cd/defaut_add_Count 秒从仓储运 1 点粮草到战场（Count 越大越快）
        if(is_Inite && Time.time - last_time >= defaut_add_cd / defaut_add_Count)
        {
            last_time = Time.time;
            Defaut_Add_Cost();
        }
    }


    public void Defaut_Add_Cost()
    {
        // When the reserve is 0, nothing moves and no event fires.
        if(OutSide_Cost -1>=0)
        {
           OutSide_Cost --;
           InSide_Cost++;
           SigleManger<EventManager>.instatnce.InvokEvent("Updata_cost");
        }

    }

    public void Add_inside_Cost(int value)
    {   
         Debug.Log("--------ganning--------");
        InSide_Cost +=value;

        SigleManger<EventManager>.instatnce.InvokEvent("Updata_cost");
        
    }



    /// <summary>
    /// Deducts only when the pool covers the whole amount. With 3 available, a request for 5
    /// returns false and changes nothing. Successful spends also add to All_Reduce_Cost.
    /// </summary>
    public  bool Reduce_Inside_Cost(int Value)
    {    
        if(InSide_Cost - Value>=0)
        {
            InSide_Cost -= Value;
            All_Reduce_Cost += Value;
            SigleManger<EventManager>.instatnce.InvokEvent("Updata_cost");
            return true;
        }
        else
        {   
            return false;
        }

    }


    /// <summary>
    /// Only tests whether the amount is affordable and never deducts. A shortfall raises
    /// "Shock_cost" and plays the error sound.
    /// </summary>
    public  bool Check_inside_cost(int  Value)
    {
        if(InSide_Cost - Value>=0)
        {
           
            return true;
        }
        else
        {
            SigleManger<EventManager>.instatnce.InvokEvent("Shock_cost");
            SigleManger_Mono<Audio_Manager>.Instance.play_vxf(erro_audio);

            return false;
        }
    }
    public void Add_inside_Coin(int value)
    {
        Coin += value;

        SigleManger<EventManager>.instatnce.InvokEvent("Updata_Coin");

        
    }

    public int get_all_cost()
    {
        return OutSide_Cost+InSide_Cost;
    }

    public void old_game()
    {
        newgame = false;
    }
}
