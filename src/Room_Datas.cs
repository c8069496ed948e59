/*
 * Editor-creatable asset listing per-room settings such as building type and level, spawn speed,
 * soldier level, costs and ground type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Room_Data", menuName = "Date/Room_Data")]
public class Room_Data : ScriptableObject
{
    public List<Room_Info> room_Info_list;

}

[Serializable]
public class Room_Info{
     public string roomName;
     public int Build_type;
     public int Build_Lv;
     public float Spawn_Solider_Speed;
     public int Solider_LV;
     public int Enter_Cost;
     public int win_Cost;
     public int win_Coin;
     
    
     public Ground_type ground_Type;
     public string hide_text;
     public Room_Info(){}
     /// <summary>
     /// Copies field by field into a new object. Each copied field is a value type or a string, so
     /// the copy shares no mutable state with the source.
     /// </summary>
     public Room_Info(Room_Info data)
     {
        this.roomName = data.roomName;
        this.Build_type = data.Build_type;
        this.Build_Lv = data.Build_Lv;
        this.Spawn_Solider_Speed = data.Spawn_Solider_Speed;
        this.Solider_LV = data.Solider_LV;
        this.Enter_Cost = data.Enter_Cost;
        this.ground_Type = data.ground_Type;
     }
}
