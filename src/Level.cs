/*
 * Two scene behaviours. DelayCancleObjectActivate hides an assigned mask and its own GameObject
 * once it has stayed active for waitTime seconds. Each time Show_Hide_Level is enabled, it replays
 * every level whose show_hide flag is set in the save: it activates the route objects leading on
 * from that level and unlocks follow-up levels through ArchiveDataManager. It then shows a hint
 * panel once and lets each level button initialise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayCancleObjectActivate : MonoBehaviour
{
    [SerializeField] private float waitTime = 0.5f;
    public GameObject mask;
    private float timekeeping;
    /// <summary>
    /// Resetting on enable and disable makes each activation wait the full waitTime again, such as
    /// 0.5 s, even if it was switched off partway.
    /// </summary>
    private void OnEnable()
    {
        timekeeping = 0;
    }
    private void OnDisable()
    {
        timekeeping = 0;
    }
    void Start()
    {
         timekeeping = 0;
    }

    void Update()
    {
        timekeeping += Time.deltaTime;
        // Deactivating this object stops Update, and OnDisable resets the timer as well.
        if (timekeeping >= waitTime)
        {
            mask.SetActive(false);
            this.gameObject.SetActive(false);
            timekeeping = 0;
        }
    }
}
public class Show_Hide_Level : MonoBehaviour
{
    public GameObject yingping_level;
    public GameObject yingping_load;
    public GameObject jietingTochenchang;
    public GameObject wuzhangyuangTochenchang;
    public GameObject shangbangTochenchang;
    public GameObject chenchangTojieting;
    public GameObject chenchangTowuzhangyuang;
    
    
    public List<Level> levels;
    public List<Button_Level> level_list;
    public GameObject yinbing;
    public GameObject chencan;
    public GameObject jieting;
    public GameObject wuzhangyuang;
    
    public GameObject hide_tip_ui;
    
    

    void OnEnable()
    {
           
        // Fetched from the save on every enable, so it reflects unlocks made since the last time.
        levels = ArchiveDataManager.Instance.GetLevels();
        foreach (var item in levels)
        {
            Debug.Log(item.levelName+ item.show_hide);
            // show_hide marks a level whose completion effects are replayed here.
            if(item.show_hide){Comlite_level(item.levelName);}
        }

        // The hint shows only once: the flag is cleared straight away, and the coroutine hides the
        // panel after 5 seconds.
        if(ArchiveDataManager.Instance.get_is_hideTip())
        {
            hide_tip_ui.SetActive(true);
            ArchiveDataManager.Instance.set_is_hideTip(false);
            
            StartCoroutine(close_hide_ui());
        }
        // Runs after all Unlock_level calls of this pass.
        foreach (var item in level_list)
        {
          item.inite_level();
        }
    }

    public IEnumerator close_hide_ui() 
   {
    yield return new WaitForSeconds(5);
     hide_tip_ui.SetActive(false);
   }

    public void Complite_wudu()
    {
                   yingping_level.SetActive(true);
                    yingping_load.SetActive(true);
                   ArchiveDataManager.Instance.Unlock_level("阴平");
    }

    public void Complite_Sanbang()
    {
        shangbangTochenchang.SetActive(true);
        ArchiveDataManager.Instance.Unlock_level("陈仓");
    }

    public void Complite_jieting()
    {
        jietingTochenchang.SetActive(true);
        ArchiveDataManager.Instance.Unlock_level("陈仓");

    }

    public void Complite_wuzhangyuang()
    {
        wuzhangyuangTochenchang.SetActive(true);
        ArchiveDataManager.Instance.Unlock_level("陈仓");
    }
    /// <summary>
    /// Only 街亭 and 五丈原 are acted on; any other name does nothing.
    /// </summary>
    public void Complite_chenchang(string level)
    {
        if(level == "街亭")
        {
           chenchangTojieting.SetActive(true);
           ArchiveDataManager.Instance.Unlock_level("街亭");
        }
        if(level == "五丈原")
        {
            chenchangTowuzhangyuang.SetActive(true);
            ArchiveDataManager.Instance.Unlock_level("五丈原");
        }
    }

    /// <summary>
    /// Maps a level name to its handler, and unknown names do nothing. 陈仓 opens a route only for
    /// each of the two archive flags that is set, so it can open none, one or both.
    /// </summary>
    public void Comlite_level(string level)
    {
        switch (level)
        {
            case "武都":
                Complite_wudu();
            break;
            case "上邽":
                Complite_Sanbang();
            break;
            case "街亭":
                Complite_jieting();
            break;
            case "五丈原":
                Complite_wuzhangyuang();
            break;
            case "陈仓":
               if( ArchiveDataManager.Instance.get_ctoj())  Complite_chenchang("街亭");
               if(ArchiveDataManager.Instance.get_ctow()) Complite_chenchang("五丈原");
            break;
        }
    }
}
