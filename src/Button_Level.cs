/*
 * Drives one level-select button. inite_level loads the saved level record for levelName from
 * ArchiveDataManager and chooses which overlay to show: locked, playable with a food cost, or
 * completed. Start wires the button so that a click asks DataManager whether the entry cost can be
 * paid. If it can, the click loads the level scene and records which level was picked. Nothing in
 * this class calls inite_level, so another caller must run it before the overlays mean anything.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Button_Level : MonoBehaviour
{
    public string levelName;
    [SerializeField]
    private GameObject isUnlocked;
    [SerializeField]
    private GameObject isCompleteLevel;
    [SerializeField]
    private Button button_Level;
    [SerializeField]
    private GameObject level_YingPing;
    public Sprite Lock_sprite;
    private Level level;
    public Text room_cost;
    public bool IS_lock;
    void OnEnable()
    {


    }
    public void inite_level()
    {
        // Resetting first makes each call start from the same state, whatever an earlier call
        // toggled.
        isUnlocked.SetActive(true);
        isCompleteLevel.SetActive(false);
        room_cost?.gameObject.SetActive(false);
        level = PersistentSingleton<ArchiveDataManager>.Instance.GetLevelDataByName(levelName);
        // A locked level keeps the isUnlocked object visible, swaps its sprite to Lock_sprite and
        // skips every later branch.
        if (level.Is_Lock)
        {
            isUnlocked.SetActive(true);
            isCompleteLevel.SetActive(false);
            isUnlocked.GetComponent<Image>().sprite = Lock_sprite;
            return;
        }

        if (level.isUnlocked && level.isCompleteLevel == false)
        {
            isUnlocked.SetActive(false);
            if (room_cost != null)
            {
                room_cost.gameObject.SetActive(true);//显示food消耗文本
                int food_cost = PersistentSingleton<DataManager>.Instance.Get_Level_Enter_cost(levelName);
                // The cost is written only while the text is still empty, so a value already there
                // is kept.
                if (room_cost.text == "")
                {
                    room_cost.text = food_cost.ToString();
                }
                // Red marks that the current food count can't cover entry; for example, a cost of
                // 5 against 3 food turns it red.
                if (food_cost > PersistentSingleton<ArchiveDataManager>.Instance.GetCurrentCount_Food())
                {
                    room_cost.color = Color.red;
                }
            }

        }
        if (level.isCompleteLevel)
        {
            isCompleteLevel.SetActive(true);
            isUnlocked.SetActive(false);
        }
        if (level.isUnlocked == false && level.isCompleteLevel == false)
        {
            isCompleteLevel.SetActive(false);
            isUnlocked.SetActive(true);
        }
    }


    void Start()
    {
        button_Level.onClick.AddListener(OnLevelButtonClick);
    }
    public void OnLevelButtonClick()
    {
        if (PersistentSingleton<DataManager>.Instance.Check_enter_Level_cost(levelName))
        {
            // LoadScene finishes on the next frame, so the two lines below still run before this
            // scene is replaced.
            SceneManager.LoadScene(2);  //关卡场景
            PersistentSingleton<DataManager>.Instance.name_Level = levelName;
            PersistentSingleton<DataManager>.Instance.SaveConfirmCards();
        }
    }
}
