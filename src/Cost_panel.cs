/*
 * Shows the battle's inside and outside costs, coin count and transport speed, and jolts the panel
 * sideways on demand. Awake subscribes each handler to a named event on the shared EventManager,
 * and OnDestroy removes the same ones. The panel therefore redraws only when other code raises
 * those events, and each value is read from the GameData_manager singleton at that moment.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗界面的粮草和金币面板
/// </summary>
public class Cost_panel : MonoBehaviour
{
    public Text InSide_Cost_txt;
    public Text OutSide_Cost_txt;
    public Text Speed_txt;
    public Text Coin_txt;

    //抖动时长和幅度（屏幕像素）
    public float shock_time = 0.3f;
    public float shock_rage = 10;

    bool is_shock;
    Vector3 shock_orign;

    void Awake()
    {
        SigleManger<EventManager>.instatnce.AddEvent("inite_UI_Data", inite_UI_Data);
        SigleManger<EventManager>.instatnce.AddEvent("Updata_cost", Updata_cost);
        SigleManger<EventManager>.instatnce.AddEvent<float>("Change_speed", Change_speed);
        SigleManger<EventManager>.instatnce.AddEvent("Shock_cost", Shock_cost);
        SigleManger<EventManager>.instatnce.AddEvent("Updata_Coin", Updata_Coin);
    }

    void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("inite_UI_Data", inite_UI_Data);
        SigleManger<EventManager>.instatnce.RemoveEvent("Updata_cost", Updata_cost);
        SigleManger<EventManager>.instatnce.RemoveEvent<float>("Change_speed", Change_speed);
        SigleManger<EventManager>.instatnce.RemoveEvent("Shock_cost", Shock_cost);
        SigleManger<EventManager>.instatnce.RemoveEvent("Updata_Coin", Updata_Coin);
    }

    public void inite_UI_Data()
    {
        Updata_cost();
        // The starting speed is the manager's defaut_add_Count, shown as the per-second rate.
        Change_speed(SigleManger_Mono<GameData_manager>.Instance.defaut_add_Count);
        Updata_Coin();
    }

    public void Updata_cost()
    {
        InSide_Cost_txt.text = SigleManger_Mono<GameData_manager>.Instance.InSide_Cost.ToString();
        OutSide_Cost_txt.text = SigleManger_Mono<GameData_manager>.Instance.OutSide_Cost.ToString();
    }

    //运送间隔为 1 秒 / 速度，这里显示每秒运送的粮草
    public void Change_speed(float speed)
    {
        // For example, 1.5 shows as 1.5/秒 and 2 as 2/秒; the format keeps at most two decimals.
        Speed_txt.text = speed.ToString("0.##") + "/秒";
    }

    public void Updata_Coin()
    {
        Coin_txt.text = SigleManger_Mono<GameData_manager>.Instance.Coin.ToString();
    }

    public void Shock_cost()
    {
        // The shake is skipped while one is running, so shock_orign is never taken from a shaken
        // position. It is also skipped on an inactive panel, where Unity cannot start a coroutine.
        if (is_shock || !gameObject.activeInHierarchy)
        {
            return;
        }
        StartCoroutine(Shock());
    }

    //左右抖动后放回原位
    public IEnumerator Shock()
    {
        is_shock = true;
        shock_orign = transform.position;
        float time = 0;
        while (time < shock_time)
        {
            // Only x moves, by up to shock_rage pixels either way from the saved position.
            transform.position = shock_orign + Vector3.right * Random.Range(-shock_rage, shock_rage);
            yield return null;
            time += Time.deltaTime;
        }
        transform.position = shock_orign;
        is_shock = false;
    }
}
