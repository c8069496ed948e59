/*
 * Drives the start menu: Start picks which new-game and continue images are visible from two
 * archive flags, shows the version and hooks up the volume sliders. Havearchi is set true by
 * DeletJosnData and at the end of the tutorial, and set false when the game-over panel starts.
 * FristGame is set true at the end of the tutorial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class StartScene : MonoBehaviour
{
    public Text new_game_txt;

    public GameObject new_game_obj;

    [SerializeField] GameObject image_NewGame;
    [SerializeField] GameObject image_ContinueGame;
    [SerializeField] GameObject image_ContinueGame_ZD;

    [SerializeField] Text text_Vesion;

    [SerializeField] AudioData audioData;

    //设置音量滑动条
    [SerializeField] Slider slider_BGM;
    [SerializeField] Slider slider_SFX;

    //三连
    [SerializeField] Button button_SanLiang;


    private void Start()
    {
        Debug.Log(PersistentSingleton<ArchiveDataManager>.Instance.Get_Havearchi());
        Debug.Log(!PersistentSingleton<ArchiveDataManager>.Instance.GetBool_FristGame());

        // Continue is shown on its own only when both Havearchi and FristGame are true; every
        // other combination shows the new-game image together with image_ContinueGame_ZD.
        if (PersistentSingleton<ArchiveDataManager>.Instance.Get_Havearchi())
        {
            

            if (!PersistentSingleton<ArchiveDataManager>.Instance.GetBool_FristGame())
            {
                image_NewGame.SetActive(true);
                image_ContinueGame.SetActive(false);
                image_ContinueGame_ZD.SetActive(true);
            }
            else
            {
                image_NewGame.SetActive(false);
                image_ContinueGame.SetActive(true);
                image_ContinueGame_ZD.SetActive(false);
            }

        }
        else
        {
            image_ContinueGame.SetActive(false);
            image_ContinueGame_ZD.SetActive(true);
            image_NewGame.SetActive(true);
        }


        text_Vesion.text = Application.productName + "_" + Application.version; //设置左上角文本为版本号

        MonoSingleton<AudioManager>.GetInstance().PlayBGM(audioData);//播放背景音乐

        SetGameMusicVolume();

    }


   

    public void Open_newgame_txt()
    {
        new_game_obj.SetActive(true);
        // The confirmation text is rewritten only when there is no saved game; with a save it
        // keeps whatever it last held. iswine is the result stored by Panel_GameOver.SwichScene.
        if (!PersistentSingleton<ArchiveDataManager>.Instance.Get_Havearchi())
        {
            if(PersistentSingleton<ArchiveDataManager>.Instance.get_iswine())
            {
                new_game_txt.text = "确定开启一局新游戏(完成通关保留上局卡牌)";
            }
            else
            {
                new_game_txt.text = "确定开启一局新游戏";
            }

          

        }

        
    }


    //删除存档数据
    public void DeletJosnData()
    {


        // Before the tutorial is finished, the data is cleared with true and the method returns
        // before the flags below are reset. After the tutorial, a won previous run clears with
        // false and any other run with true; then the win flag is dropped and a save is marked
        // present.
        if (!PersistentSingleton<ArchiveDataManager>.Instance.GetBool_FristGame())
        {
            PersistentSingleton<ArchiveDataManager>.Instance.clear_Game_data(true);
            return;
        }
        else
        {
            if(PersistentSingleton<ArchiveDataManager>.Instance.get_iswine())
            {
                PersistentSingleton<ArchiveDataManager>.Instance.clear_Game_data(false);
            }
            else
            {
                PersistentSingleton<ArchiveDataManager>.Instance.clear_Game_data(true);
            }

        }


        PersistentSingleton<ArchiveDataManager>.Instance.set_iswine(false);
        PersistentSingleton<ArchiveDataManager>.Instance.set_Havearchi(true);
    }


    //设置音量
    private void SetGameMusicVolume()
    {
        slider_BGM.onValueChanged.AddListener(delegate (float value) {
            // 改变音乐音量
            MonoSingleton<AudioManager>.GetInstance().SetVolume_BGM(value);
            // 保存音量数据
            PersistentSingleton<DataManager>.Instance.SetVolume_BGM(value);
        });

        slider_SFX.onValueChanged.AddListener(delegate (float value) {
            // 改变音效音量
            MonoSingleton<AudioManager>.GetInstance().SetVolume_SFX(value);
            // 保存音量数据
            PersistentSingleton<DataManager>.Instance.SetVolume_SFX(value);
        });


    }




    public void SwitchScene()
    {
        // Item attributes are initialised before MainMenu loads, so that scene reads the prepared
        // list.
        PersistentSingleton<ArchiveDataManager>.Instance.Initializre_ItemAttribute();
        SceneManager.LoadScene("MainMenu");
    }


    public void quit_game()
    {
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }

    public void SanLiang()
    {
        Application.OpenURL("https://creator.example/channel");
    }
}
