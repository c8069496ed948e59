/*
 * End-of-run panel. On Start it loads the run totals from the archive, writes them into the four
 * texts and clears the saved-game flag. Open_panel picks the win or lose image from isWin, which
 * must be set before the call. SwichScene clears the pools and events, stores the result and loads
 * StartScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Panel_GameOver : Panel_Base
{
    public float allGameTime;
    public int allLotteryCount;
    public int allCaptureCityCount;
    public int allCostFood;

    public Card_View_panel card_view;
    public AudioClip wine_audio;

    [SerializeField] Text text_AllGameTiem;
    [SerializeField] Text text_AllLotteryCount;
    [SerializeField] Text text_AllCaptureCityCount;
    [SerializeField] Text text_AllCostFood;

    public bool isWin;

    [SerializeField] GameObject image_Win;
    [SerializeField] GameObject image_Lose;


    private void Start()
    {
        allGameTime = PersistentSingleton<ArchiveDataManager>.Instance.GetData_AllGameTime();
        allCaptureCityCount = PersistentSingleton<ArchiveDataManager>.Instance.GetData_AllcaptureCityCount();
        allCostFood = PersistentSingleton<ArchiveDataManager>.Instance.GetData_AllCostFood();
        allLotteryCount = PersistentSingleton<ArchiveDataManager>.Instance.GetData_AllLotteryCount();

        // Seconds are split into hours, minutes and seconds: 3725 becomes 1, 2 and 5 and shows as
        // 01:02:05. D2 pads to at least two digits but never cuts, so 100 hours shows as 100.
        int time = (int)allGameTime;
        int hour = time / 3600;
        int minite = (time%3600)/60;
        int sec = (time%3600)%60;


        text_AllGameTiem.text  =string.Format("{0:D2}:{1:D2}:{2:D2}",hour,minite,sec);
        text_AllLotteryCount.text = allLotteryCount.ToString();
        text_AllCaptureCityCount.text = allCaptureCityCount.ToString();
        text_AllCostFood.text = allCostFood.ToString();

        // With this flag false, StartScene.Start shows the new-game images instead of Continue.
        PersistentSingleton<ArchiveDataManager>.Instance.set_Havearchi(false);
    }



    public override void Open_panel()
    {
        base.Open_panel();
        SigleManger_Mono<Mana_manager>.Instance.pause_Game();

        // The base call set Time.timeScale to 0; it is set back to 1 here so this panel is shown
        // with time running.
        Time.timeScale = 1;

        if (isWin)
        {
            player_audio();
            image_Win.SetActive(true);
            image_Lose.SetActive(false);
        }
        else
        {
            image_Win.SetActive(false);
            image_Lose.SetActive(true);
        }
    }

    /// <summary>
    /// Only a win activates and fills the card view, which then lists the leveled items through
    /// Card_View_panel.Show_Cards.
    /// </summary>
    public void show_card_view()
    {
        if (isWin)
        {
            card_view.gameObject.SetActive(true);
            card_view.Show_Cards();
        }
        else
        {
            card_view.gameObject.SetActive(false);
        }
    }
    
    public void SwichScene()
    {
        StopAllCoroutines();
        SigleManger<PoolManager>.instatnce.ClearPool();
        SigleManger<EventManager>.instatnce.ClearEvent();
        // Records whether the run was won. StartScene reads this to keep the previous cards when
        // a new game is started.
        PersistentSingleton<ArchiveDataManager>.Instance.set_iswine(isWin);

        SceneManager.LoadScene("StartScene");
    }

    public void player_audio()
    {
        SigleManger_Mono<Audio_Manager>.Instance.play_vxf(wine_audio);
    }
}
