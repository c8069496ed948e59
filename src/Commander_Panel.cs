/*
 * Drives the commander slot in the HUD, which switches between the commander's portrait and a
 * skill card drawn above it. Setup loads the commander's portrait and skill art from Resources and
 * copies the matching skill data into the skill card. Showing the skill hides the portrait and
 * plays the cost badge's show animation. Showing the commander removes the skill again and starts
 * a delayed hide of the badge, which a later skill show can cancel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Commander_Panel : SigleManger_Mono<Commander_Panel>
{
   public Card_Commander commander;
   public  Card_Skill  skill;

   Sprite Skill_sprite;

   Skill_name skill_Name;


   public Image Commander_Icon;
   public Image skill_Icon;

   public Image lock_mask;




    //技能卡在指挥官下层 active  为真会在卡片之上
   public Commander_Skill_cmd Skill_Card;

   public Animator cmd_cost_anim;

   public Text cmd_cost_txt;


//初始化 将之在资源文件中加载 同时初始化指挥官数据

//获得指挥官指令卡
   public void inite_Commander_Card(Commander_name name,Cmd_Card_Data data)
   {
        commander.Inite_Card_Cmd(data);

        // The Resources path is built from the enum member's text, so each Commander_name needs a
        // sprite whose file name matches it.
        Commander_Icon.sprite = Resources.Load<Sprite>("Sprites/Commander_head_icon/"+name.ToString()+"头像");

        if(name == Commander_name.总理)
        {   
            Commander_Icon.rectTransform.offsetMax = new Vector2(0,30);

        }

        Skill_sprite = Resources.Load<Sprite>("Sprites/Commder_Skill/"+name.ToString()+"技能");

        skill_Name = data.skill_name;
        // The entry found in Card_Manager's list is passed to the Skill_Item_Data constructor, and
        // the skill card and cost text are fed from the object that constructor builds.
        Skill_Item_Data ski_data = new Skill_Item_Data(SigleManger_Mono<Card_Manager>.Instance.Skill_data.skill_Item_Datas.Find(i=>i.Skill_name ==skill_Name));

        Skill_Card.inite_Skill(ski_data,Skill_sprite,ItemRarity.Legendary);


        cmd_cost_txt.text = ski_data.Cost.ToString();

   }



   public void Show_Skill_Card()
   {   
        Skill_Card.gameObject.SetActive(true);
        
        
        // 隐蔽行军的效果不在战斗中即时间重缩减
        if (skill.skill_name == Skill_name.隐蔽行军)
        {
            // For this one skill the cooldown coroutine is started here, on the skill component,
            // as soon as the card is shown.
            skill.StartCoroutine(skill.card.Skill_cd());

        }



        Commander_Icon.gameObject.SetActive(false);


        cmd_cost_anim.gameObject.SetActive(true);

        cmd_cost_anim.SetBool("active",true);

        cmd_cost_anim.SetTrigger("show");



   }

   public void Show_Comd_Card(Commander_name name)
   {   

        if(Skill_Card!=null)
        {
			Skill_Card.Remove_Skill();
		}
        Commander_Icon.gameObject.SetActive(true);

        if(name == Commander_name.总理)
        {   
            lock_mask.sprite = Commander_Icon.sprite;

            lock_mask.rectTransform.offsetMax = new Vector2(0,30);

        }



        StartCoroutine(delay_hide());

        

   }

   /// <summary>
   /// Sets "active" to false, waits 0.4 s, and only then deactivates the badge. If Show_Skill_Card
   /// sets "active" back to true during the wait, the badge stays visible. The wait lets the hide
   /// animation play before the object turns off.
   /// </summary>
   public IEnumerator delay_hide()
   {

    
        cmd_cost_anim.SetBool("active",false);

        cmd_cost_anim.SetTrigger("hide");

        yield return new WaitForSeconds(0.4f);

        if(cmd_cost_anim.GetBool("active"))
        {
            yield break;
        }
        
        cmd_cost_anim.gameObject.SetActive(false);

   }

}
