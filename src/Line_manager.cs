/*
 * Draws the targeting line while a card is being dragged. It is a quadratic Bezier from a fixed
 * origin below this object to the mouse, with an arrow head at the tip. Set_Oringn_pos starts a
 * drag and picks the right-hand bound from the card's rule. Each frame Update rebuilds the curve,
 * aims the arrow, and swaps materials, icons and follower colours when the mouse leaves or
 * re-enters the allowed area. Clear_Line ends the drag and collapses the curve.
 */
using System.Collections.Generic;
using UnityEngine;

public class Line_manager : SigleManger_Mono<Line_manager>
{
    public LineRenderer Card_line;

    public Material line_material_red;
    public Material line_material_green;


    public Material Cur_line_mate;

   public Vector2 Tiling;
   public Vector2 offset;



    public bool IS_draw;
    int mainTexproperty;

    float Tiling_number = 1;

    public   Vector3 line_offset;

    public  SpriteRenderer arrow_icon_green;
    public  SpriteRenderer arrow_icon_red;

        /*  
    规则一 警戒区                X  -12.4   ~~   -6.2
    *
    规则二 半场                  X  -12.4   ~~    0
    *
    规则三 全场                  X    全区域
    */

    public GameObject Arrow_head;

    /// <summary>
    /// Right-hand x bound of the allowed drop area; Set_Oringn_pos sets it from the card rule.
    /// </summary>
    public float Plance_x;


    public GameObject small_Rage_line;
    public GameObject midel_Rage_line;

    /// <summary>
    /// These flags make the colour swap in Update run only on a change between out-of-bounds and
    /// in-bounds. Clear_Line does not reset them, so they carry over into the next drag.
    /// </summary>
    public bool is_red;
    public bool is_green;


    /// <summary>
    /// Start point of the curve in the line's local space, set to (0, -1) plus line_offset.
    /// </summary>
    public Vector2 Oringel_pos ;

    // 控制点 在原点的正上方

    Vector2 P1;
    Vector2 P2;
    Vector2 P3;

    public Transform floow ;



    void Start()
    {
        follow_list = new List<queue_color>();


        Cur_line_mate = line_material_red;


        Card_line.material = Cur_line_mate;
        mainTexproperty = Shader.PropertyToID("_MainTex");


        Arrow_head.gameObject.SetActive(false);
        
   

    }

    public Animator Bottom_anim;

    /// <summary>
    /// Evaluates (1-t)²·P0 + 2t(1-t)·C + t²·E. P0 is Oringel_pos, E is line point 10, and the
    /// control point C is (0, (E.y - P0.y)/2). At t = 0.5 the result is 0.25·P0 + 0.5·C + 0.25·E.
    /// </summary>
    public Vector2 Get_Besier_pos(float beizer)
    {
        var value = (Vector2)Card_line.GetPosition(10);
       P1 =( 1 - beizer ) * (1 - beizer ) * Oringel_pos;
       P2 = 2* beizer *( 1 - beizer ) * (value.y-Oringel_pos.y)/2*Vector2.up;
       P3 = beizer * beizer * value;


        return P1+P2+P3;

    }   
    // ~~~~~~~~~  贝塞尔曲线方法为公式法

    // Update is called once per frame
    void Update()
    {   
        if(IS_draw)
        {
            // The mouse position has z = 0, so the converted point lies on the camera plane;
            // adding 10 along z moves it in front of the camera.
            Arrow_head.transform.position =  Camera.main.ScreenToWorldPoint(Input.mousePosition)+Vector3.forward*10;
            
            
            // Point 10 is the curve's end and follows the arrow's local position. The loop below
            // assumes the line has 11 points.
            Card_line.SetPosition(10,Arrow_head.transform.localPosition);


            // Fills points 0 to positionCount-2 at t = 0, 0.1, … 0.9; point 10 already holds the
            // end.
            for(int i = 0; i<Card_line.positionCount-1;i++)
            {
                Card_line.SetPosition(i, Get_Besier_pos(i * 0.1f));
            }
            
            // Points the arrow along the last segment, from point 9 to point 10, so it follows the
            // curve's direction.
            Arrow_head.transform.up = Card_line.GetPosition(10)-Card_line.GetPosition(9);

            floow.position = Arrow_head.transform.position+(Arrow_head.transform.up*0.45f);


            // The allowed area is x from -12.4 to Plance_x and y from -3.8 to 2.4. Outside it, the
            // followers turn red and the arrow icons swap.
            if(Camera.main.ScreenToWorldPoint(Input.mousePosition).x <-12.4 ||Camera.main.ScreenToWorldPoint(Input.mousePosition).x > Plance_x ||
                Camera.main.ScreenToWorldPoint(Input.mousePosition).y>2.4||Camera.main.ScreenToWorldPoint(Input.mousePosition).y<-3.8)
            {
                if(!is_red)
                {   
                    foreach(var i in follow_list)
                    {
                        i.set_shader_Color(Color.red);
                    }
                    Card_line.material = line_material_green;

                    arrow_icon_green.gameObject.SetActive(false);
                    arrow_icon_red.gameObject.SetActive(true);
                    is_red = true;
                    is_green = false;

                }

                




            }
            else
            {
                if(!is_green)
                {   
                    foreach(var i in follow_list)
                    {
                        
                        i.set_shader_Color(Color.green);
                    }
                    Card_line.material = line_material_red;
                    
                    
                    
                    
                        arrow_icon_green.gameObject.SetActive(true);
                        arrow_icon_red.gameObject.SetActive(false);

                    is_red = false;
                    is_green = true;
                }

               


            }
            


            
            // The texture's x repeat is the first segment's length times Tiling_number, so a
            // 0.8-unit segment gives a scale of (0.8, 1). This keeps the pattern density steady as
            // the curve stretches.
            var tiling = Vector2.right * Vector3.Distance( Card_line.GetPosition(0),Card_line.GetPosition(1)) * Tiling_number +(Vector2.up);


            
            Card_line.material.SetTextureScale( mainTexproperty,tiling);
           
            
        }        


    }

    /// <summary>
    /// Starts a drag. The rule sets the right bound: 警戒区 gives -6.2 and shows the small range line,
    /// 半场 gives 0 and shows the middle one, 全场 gives 12.4 with no range line. The object then moves
    /// to orign_pos, and drawing starts.
    /// </summary>
    public void Set_Oringn_pos(Vector2 orign_pos,Card_rule rule)
    {
        Arrow_head.gameObject.SetActive(true);

        

        switch (rule)
        {
            case Card_rule.警戒区:

            Plance_x = -6.2f;
            small_Rage_line.SetActive(true);

            break;

            case Card_rule.半场:

            Plance_x = 0;
            midel_Rage_line.SetActive(true);

            break;

            case Card_rule.全场:

            Plance_x = 12.4f;


            break;






        }



        transform.position = orign_pos;

        Oringel_pos =( Vector2.down)+ (Vector2)line_offset;
        IS_draw = true;


    }

    /// <summary>
    /// Stops drawing and moves every point to the local origin, so the old curve is not left on
    /// screen. It also hides both range lines.
    /// </summary>
    public void  Clear_Line()
    {
        IS_draw=false;
        Arrow_head.gameObject.SetActive(false);

        
        var orign =  Vector2.zero;
       Card_line.SetPosition(0,orign);
        var pos_1 = (Vector2)Card_line.GetPosition(0);
        for(int  i = 0;i<Card_line.positionCount;i++)
        {
            Card_line.SetPosition(i,pos_1);
            
        }

        small_Rage_line.SetActive(false);
        midel_Rage_line.SetActive(false);

    }


    public List<queue_color> follow_list;


    public  void Hide_Line()
    {
        

    }
    public  void Hide_Bottom_panel(bool Is_hide)
    {
        Bottom_anim.SetBool("hide",Is_hide);
    }



}
