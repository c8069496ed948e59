/*
 * Runs the first-game tutorial as a chain of steps driven by Complic_action. Two screen slides pan
 * the camera to the enemy and back, and then the food panel, a card, the commander icon and its
 * skill are shown in turn. Each shown element is moved under this panel and later returned to the
 * parent saved in Last_panel_Parent. Every step overwrites that field, so each return must come
 * before the next capture. Finishing the skill step hides the panel, fires the old_game event and
 * marks the tutorial done in the archive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Teach_Panel : Panel_Base
{
    public GameObject Mask ;

    public GameObject obstacel_Mask;

    public GameObject Slider_tip;

    public GameObject Arrow_tip;
    public GameObject Arrow_tip_2;

    public GameObject Cost_panel;

    public GameObject Commander_Panel;

    public GameObject Card_Slot;

    GameObject Card;

    public GameObject Drag_Card_anim;

    public GameObject Commader_Icon;

    public GameObject Commander_Skill;

    public GameObject comd_trigger;

    public Transform Last_panel_Parent;

    public Text Teach_text;

    public GameObject skip_text;

    public bool IsSlider ;

    public bool IsDrag;

    public bool IS_commander;

    public bool IS_skill;

    public Vector3 Arrow_tip_2_pos;

    public override void Open_panel()
    {
        // Unlike Panel_Base, this skips the start_game check and never pauses audio or sets
        // Time.timeScale to 0. The step coroutines rely on that, because WaitForSeconds counts
        // scaled time.
        if(!SigleManger_Mono<Mana_manager>.Instance.Is_newGame)
        {
            return;
        }
         if (gameObject.activeSelf)
         {
            return;
         }
        gameObject.SetActive(true);

        // Card is the first Player_Card found under Card_Slot, including the slot itself; later
        // steps check it for null before using it.
        Card = Card_Slot.GetComponentInChildren<Player_Card>().gameObject;

        Teach_anim();
    }


    public void Teach_anim()
    {
        Mask.SetActive(true);
        Teach_text.gameObject.SetActive(true);
        Slider_tip.SetActive(true);
        Teach_text.text = "滑动屏幕移动视角";
    }

    public void Complic_action(string action_name)
    {
        Debug.Log("ddd");


        switch (action_name)
        {
            case "Slide":
                // A slide counts only while its tip asks for one, so none starts a second pan.
                if (!Slider_tip.activeSelf)
                    break;
                // The first slide pans the camera to the enemy, and the next one pans it back
                // toward the player's side.
                if (!IsSlider)
                {
                    IsSlider = true;
                    Slider_tip.SetActive(false);


                    Teach_text.text = "";
                    StartCoroutine(move_camare_toenemy());
                }
                else
                {
                    Slider_tip.SetActive(false);


                    Teach_text.text = "";
                    StartCoroutine(move_camare_toSelf());
                }
              
            break;

            // Drag is accepted only after show_CostAndCommander has set IsDrag. It returns the
            // card to its saved parent and starts the commander step.
            case "Drag":
                if (IsDrag)
                {
                    IsDrag = false;

                    skip_text.SetActive(false);
                    Drag_Card_anim.SetActive(false);
                    Card.transform.parent = Last_panel_Parent;
                    Teach_text.gameObject.SetActive(false);
                    StartCoroutine(Show_Commander());
                }
                break;

            case "Comd":
                // This branch starts Show_Commander_skill, which runs up to its first wait at once
                // but sets IS_skill only 0.5 s later. So the IS_skill branch below does not fire
                // on the same call, and a later Comd ends the tutorial.
                if (IS_commander)
                {
                  
                    IS_commander = false;
                    comd_trigger.SetActive(false);

                    Commader_Icon.transform.parent = Last_panel_Parent;

                    StartCoroutine(Show_Commander_skill());

                }

                if(IS_skill)
                {
                    Debug.Log("old_game");

                    skip_text.SetActive(false);
                    IS_skill = false;

                    obstacel_Mask.SetActive(false);
                    comd_trigger.SetActive(false);
                    Commander_Skill.SetActive(false);
                    Commander_Skill.transform.parent = Last_panel_Parent;

                    Arrow_tip_2.SetActive(false);
                    Mask.SetActive(false);
                    Teach_text.gameObject.SetActive(false);

                    gameObject.SetActive(false);

                    // The event and both archive flags mark the tutorial done, so StartScene then
                    // shows the Continue image.
                    SigleManger<EventManager>.instatnce.InvokEvent("old_game");

                    PersistentSingleton<ArchiveDataManager>.Instance.SetBool_FristGame(true);

                    PersistentSingleton<ArchiveDataManager>.Instance.set_Havearchi(true);
                }

                    break;

            default:
                break;
        }


    }


    public IEnumerator move_camare_toenemy()
    {

        // The target x is the map radius to the right. At 5 units per second, a radius of 10 from
        // x = 0 takes about 2 s. Because the last step overshoots, the camera is then snapped to
        // exactly (10, 0, -10).
        Vector2 pos = SigleManger_Mono<Camare_Manager>.Instance.Cur_map_Radious * Vector2.right;
        Mask.gameObject.SetActive(false);

        while (SigleManger_Mono<Camare_Manager>.Instance.transform.position.x <= pos.x)
        {
            SigleManger_Mono<Camare_Manager>.Instance.transform.Translate(5 * Vector2.right * Time.deltaTime);
            // Each step waits one frame's worth of scaled time, so the pan stalls while
            // Time.timeScale is 0.
            yield return new WaitForSeconds(Time.deltaTime);
        }

        SigleManger_Mono<Camare_Manager>.Instance.transform.position = new Vector3(pos.x, 0, -10);

        Mask.gameObject.SetActive(true);

        Teach_text.text = "击破敌方大营即可获得胜利。";

        Arrow_tip.SetActive(true);

        yield return new WaitForSeconds(3);
        Arrow_tip.SetActive(false);

        Slider_tip.SetActive(true);
        Slider_tip.transform.localScale = new Vector3(-1, 1, 1);
        Teach_text.text = "滑动屏幕移动视角。";

    }




    public IEnumerator move_camare_toSelf()
    {
        Vector2 pos = SigleManger_Mono<Camare_Manager>.Instance.Cur_map_Radious * Vector2.left;
        Mask.gameObject.SetActive(false);
        while (SigleManger_Mono<Camare_Manager>.Instance.transform.position.x >= pos.x)
        {
            SigleManger_Mono<Camare_Manager>.Instance.transform.Translate(-5 * Vector2.right * Time.deltaTime);
            yield return new WaitForSeconds(Time.deltaTime);
        }

        SigleManger_Mono<Camare_Manager>.Instance.transform.position = new Vector3(pos.x, 0, -10);

        Mask.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(show_CostAndCommander());

    }



    //显示仓储，召唤兵种属性
    public IEnumerator show_CostAndCommander()
    {
        obstacel_Mask.SetActive(true);
        // Cost_panel is shown under this panel for 2 s and returned to its parent before
        // Last_panel_Parent is reused for the card.
        Last_panel_Parent = Cost_panel.transform.parent;

        Cost_panel.transform.parent = transform;

        Arrow_tip_2.SetActive(true);
        Arrow_tip_2_pos = new Vector3(Arrow_tip_2.transform.position.x, Arrow_tip_2.transform.position.y, Arrow_tip_2.transform.position.z); ;

        Teach_text.gameObject.SetActive(true);
        Teach_text.text = "仓储粮草会源源不断的运送到战场，每次进度条满后会有1点粮草被运送到战场。";

        yield return new WaitForSeconds(2);

        Cost_panel.transform.parent = Last_panel_Parent;


        if (Card != null)
        {

            Last_panel_Parent = Card.transform.parent;

            Card.transform.parent = transform;

            // The offset runs from the arrow's current x to the first card in Card_list and is
            // applied to the position saved above. A card at 3 and an arrow at 1 move the arrow 2
            // to the right of that saved point.
            float val = SigleManger_Mono<Card_Manager>.Instance.Card_list[0].transform.position.x - Arrow_tip_2.transform.position.x;

            Arrow_tip_2.transform.position = Arrow_tip_2_pos + Vector3.right * val;

            Teach_text.text = "到达战场的粮草可供出兵，卡牌左上角为兵种出兵所需的粮草。";

            yield return new WaitForSeconds(1);
            Drag_Card_anim.transform.position = Card.transform.position;
            Drag_Card_anim.SetActive(true);

            yield return new WaitForSeconds(2);
            skip_text.SetActive(true);
            IsDrag = true;


        }

    }


    public IEnumerator Show_Commander()
    {
        

        yield return new WaitForSeconds(0.5f);

        float val = Commader_Icon.transform.position.x - Arrow_tip_2.transform.position.x;

        // Here the offset is added to the current position, so the arrow lands on the commander
        // icon's x wherever the card step left it.
        Arrow_tip_2.transform.position += Vector3.right * val;

        Last_panel_Parent = Commader_Icon.transform.parent;

        Teach_text.gameObject.SetActive(true);

        Commader_Icon.transform.parent = transform;


        Teach_text.text = "副将出兵无需粮草，但死亡后无法再出兵。";

        yield return new WaitForSeconds(0.5f);

        skip_text.SetActive(true);
        comd_trigger.SetActive(true);

        IS_commander = true;

     
    }

    public IEnumerator Show_Commander_skill()
    {

        // When started, this runs at once up to its first wait, so the skill is shown during the
        // Comd call itself.
        Last_panel_Parent = Commander_Skill.transform.parent;
        Commander_Skill.transform.parent = transform;
        Commander_Skill.SetActive(true);

        Teach_text.text = "副将出兵后可以消耗粮草释放副将技能";

        yield return new WaitForSeconds(0.5f);

        comd_trigger.SetActive(true);
        IS_skill = true;

  
       
    }
}
