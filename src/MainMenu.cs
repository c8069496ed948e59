/*
 * Drives the main menu screen: it rewrites the coin and food counts from ArchiveDataManager every
 * frame, binds the BGM and SFX sliders to AudioManager and DataManager, and opens first-run
 * tutorial panels. Start puts the saved volumes into the sliders before adding listeners, so that
 * initial assignment does not write them back. Each tutorial step opens its panel only while
 * GetBool_FristGame is false, and at most once unless its compite_ flag is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainMenu : MonoBehaviour
{
    [Header("#   开始界面")]
    [SerializeField] Button button_Start;

    [Header("#   关卡界面")]
    [SerializeField] Text text_Coin;
    [SerializeField] Text text_Coin_Lottery;
    [SerializeField] Text text_Food;

    [Header("#   设置界面")]
    [SerializeField] Slider slider_BGM;
    [SerializeField] Slider slider_SFX;

    [Header("#   教程")]
    [SerializeField] GameObject panel_Tutorial;
    [SerializeField] GameObject panel_TutorialSeven;
    [SerializeField] GameObject panel_TutorialElevne;
    [SerializeField] GameObject panel_TutorialTwelve;
    [SerializeField] GameObject panel_Lottery;

    public bool compite_TutorialSeven = false;
    public bool compite_TutorialElevne = false;
    public bool compite_TutorialTwelve = false;

    [SerializeField] AudioData audioData;

    public Sprite not_dz_icon;
    public Image dianzhang_buttn;
    public Image light_sprite;
    public Animator sanlian_anim;
    /// <summary>
    /// Runs before Start, so the image swap below happens before the menu's first frame.
    /// </summary>
    private void Awake()
    {
        Update_dianzhang_state();
    }

    /// <summary>
    /// Changes the sprite, stops sanlian_anim and hides light_sprite only when get_dianzhang() is
    /// true; on false nothing is touched, so it never reverts an earlier swap.
    /// </summary>
    public void Update_dianzhang_state()
    {

        if (ArchiveDataManager.Instance.get_dianzhang())
        {
            dianzhang_buttn.sprite = not_dz_icon;
            sanlian_anim.enabled = false;
            light_sprite.gameObject.SetActive(false);
        }

    }

    private void Start()
    {
        slider_BGM.value = DataManager.Instance.GetVolume_BGM();
        slider_SFX.value = DataManager.Instance.GetVolume_SFX();
        DataUpdata();
        SetGameMusicVolume();
        // Opens the tutorial root on entry when the flag is false, separately from the step
        // methods below.
        if (!ArchiveDataManager.Instance.GetBool_FristGame())
        {
            panel_Tutorial.SetActive(true);
        }
        AudioManager.GetInstance().PlayBGM(audioData);
    }

    private void Update()
    {
        // Counts are re-read every frame, so changes made by other scripts appear without a call.
        DataUpdata();
    }
    public void DataUpdata()
    {
        text_Coin.text = ArchiveDataManager.Instance.GetCurrentCoin_Count().ToString();
        text_Food.text = ArchiveDataManager.Instance.GetCurrentCount_Food().ToString();
        text_Coin_Lottery.text = ArchiveDataManager.Instance.GetCurrentCoin_Count().ToString();
    }

    // 设置场景音效大小
    void SetGameMusicVolume()
    {
        // Each change goes to both the live AudioManager and DataManager, the source of the values
        // Start reads into the sliders.
        slider_BGM.onValueChanged.AddListener(delegate (float value) { AudioManager.GetInstance().SetVolume_BGM(value); DataManager.Instance.SetVolume_BGM(value); });
        slider_SFX.onValueChanged.AddListener(delegate (float value) { AudioManager.GetInstance().SetVolume_SFX(value); DataManager.Instance.SetVolume_SFX(value); });
    }


    // 玩家首次进入主界面提示玩家打开关卡界面
    public void FristGameTutorial_Main()
    {
        if (compite_TutorialSeven)
        {
            return;
        }
        if (!ArchiveDataManager.Instance.GetBool_FristGame())
        {
            compite_TutorialSeven = true;
            panel_Tutorial.SetActive(true);
            panel_TutorialSeven.SetActive(true);
            // This step also hides panel_Lottery.
            panel_Lottery.SetActive(false);
        }
    }

    public void FristGameTutorial()
    {
        // Sets the tutorial root to match the flag, with no once-only guard.
        panel_Tutorial.SetActive(!ArchiveDataManager.Instance.GetBool_FristGame());
    }

    public void FristGameTutorial_ColseCardBag()
    {
        if (compite_TutorialElevne)
        {
            return;
        }
        if (!ArchiveDataManager.Instance.GetBool_FristGame())
        {
            compite_TutorialElevne = true;
            panel_Tutorial.SetActive(true);
            panel_TutorialElevne.SetActive(true);
        }
    }

    public void FristGameTutorial_OpenLevelPanel()
    {
        if (compite_TutorialTwelve)
        {
            return;
        }
        if (!ArchiveDataManager.Instance.GetBool_FristGame())
        {
            compite_TutorialTwelve = true;
            panel_Tutorial.SetActive(true);
            panel_TutorialTwelve.SetActive(true);
        }
    }

    public void FristGameTutorial_SetTutorialBool()
    {
        // Once both flags are set, every tutorial step method above stops opening panels, and
        // FristGameTutorial hides the root.
        ArchiveDataManager.Instance.SetBool_FristGame(true);
        ArchiveDataManager.Instance.set_Havearchi(true);
    }

    public void GameQuit()
    {
        // 应用程序退出
        Application.Quit();
    }

    public void BackStartScene()
    {
        // Loads build index 0 by index, so it depends on scene order in the build settings.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    public void Jump_Worker()
    {
        Application.OpenURL("https://space.example/creator");
    }

    public void Jump_Teach()
    {
        Application.OpenURL("https://space.example/creator");
    }
}
