/*
 * Lays out spawn positions for a squad. The placed point is raised to at least y -3.8 and shifted
 * by a per-type offset. For most types it is then pushed down so the formation's top stays at or
 * below 2.4, and the points are filled as a grid with 0.5 spacing. The list length depends on the
 * type, and the spawners index it up to Spwan_Count, so the two must agree.
 */
using System.Collections.Generic;
using UnityEngine;

public class Solider_queue: SigleManger<Solider_queue>
{
    public List<Vector2> Find_Creat_pos(Character_Name solider_name, int Sum_count, Vector2 Place_pos, int team)
    {
        List<Vector2> pos_list = new List<Vector2>();
        float size = 0.5f;
        Vector2 Start_Pos = Place_pos;
        // Low placements are raised to -3.8 before the switch, so this floor applies to every
        // type.
        if (Start_Pos.y < -3.8f)
        {
            Start_Pos.y = -3.8f;
        }

        switch (solider_name)
        {
            case Character_Name.步兵:
                Start_Pos.x -= 0.75f * size;
                Start_Pos.y -= 0.75f * size;
                // Infantry use a square of Sum_count/4 by Sum_count/4, so 16 gives 4x4 = 16
                // points; the top row sits (rows-1)*0.5 above the start.
                if (Start_Pos.y+(Sum_count / 4 - 1) * size > 2.4)
                {
                    Start_Pos.y -= (float)((Start_Pos.y + (Sum_count / 4 - 1) * size) - 2.4);
                }
                for (int i = 0;i<Sum_count/4;i++)
                {
                    for (int j = 0;j<Sum_count/4;j++)
                    {
                        pos_list.Add(Start_Pos + Vector2.right * j * size + Vector2.up * i * size);
                    }
                }
                break;
            case Character_Name.弓兵:
            case Character_Name.詹姆斯军团:
            case Character_Name.现代步兵:
                Start_Pos.x -= 0.5f * size;
                Start_Pos.y -= 0.5f * size;
                if (Start_Pos.y + size > 2.4)
                {
                    Start_Pos.y -= size;
                }
                // One extra point comes first, then a square of half the count per side at 1.0
                // spacing, so 5 gives 1 + 2x2 = 5 points.
                pos_list.Add(Start_Pos + Vector2.right * size+ Vector2.up*size);
                for (int i = 0; i < (Sum_count - Sum_count % 2) / 2; i++)
                {
                    for (int j = 0; j < (Sum_count - Sum_count % 2) / 2; j++)
                    {
                        pos_list.Add(Start_Pos + Vector2.right * j * size*2 + Vector2.up * i * size*2);
                    }
                }
                break;
            case Character_Name.骑兵:
                Start_Pos.x -= 0.75f * size;
                Start_Pos.y -= 0.25f * size;
                if (Start_Pos.y + (Sum_count / 2 - 1) * size > 2.4)
                {
                    Start_Pos.y -= (float)((Start_Pos.y + (Sum_count / 2 - 1) * size) - 2.4);
                }
                // Cavalry use Sum_count/2 per side, so 4 gives a 2x2 grid of 4 points.
                for (int i = 0; i < Sum_count / 2; i++)
                {
                    for (int j = 0; j < Sum_count / 2; j++)
                    {
                        pos_list.Add(Start_Pos + Vector2.right * j * size + Vector2.up * i * size);
                    }
                }
                break;
            case Character_Name.丧尸:
                Start_Pos.y -= 0.5f * size;
                if (Start_Pos.y + size > 2.4)
                {
                    Start_Pos.y = 2.4f-size;
                }
                // A single column rising from the start, one point every 0.5.
                for (int i = 0; i < Sum_count; i++)
                {
                    pos_list.Add(Start_Pos + Vector2.up*i*size);
                }
                break;
            case Character_Name.大学生:
                Start_Pos.x -= (1.25f) * size;
                Start_Pos.y -= (1f) * size;
                if (Start_Pos.y + (Sum_count / 6 - 1) * size > 2.4)
                {
                    Start_Pos.y -= (float)((Start_Pos.y + (Sum_count / 6 - 1) * size) - 2.4);
                }
                // Rows of six, so 12 gives two rows and 12 points, and any remainder past a
                // multiple of six gets no point.
                for (int i = 0; i < Sum_count/6; i++)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        pos_list.Add(Start_Pos + Vector2.right * j * size + Vector2.up * i * size);
                    }
                }
                break;
            default:
                
                // Other types all stack on the start point.
                for (int i = 0; i < Sum_count; i++)
                {
                    pos_list.Add(Start_Pos);
                }
                break;
        }
        return pos_list;
    }
}
