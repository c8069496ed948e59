/*
 * Shows the one of two texts that matches the saved dianzhang flag, lets the player set the flag,
 * and tells MainMenu to refresh when the save accepts the change.
 */
using UnityEngine;

public class Dianzhang_Panel : MonoBehaviour
{
    public Animator anim;
    public GameObject not_dz_text;

    public GameObject had_dz_text;

    public MainMenu menu;


    void OnEnable()
    {
        if (PersistentSingleton<ArchiveDataManager>.Instance.get_dianzhang())
        {
            not_dz_text.SetActive(false);
            had_dz_text.SetActive(true);
        }
        else
        {
            not_dz_text.SetActive(true);
            had_dz_text.SetActive(false);
        }

    }


    public void Complite_dianzhang()
    {
        // The texts and menu data change only when Set_dianzhang returns true; the menu state
        // update and the isclick animation trigger run either way.
        if (PersistentSingleton<ArchiveDataManager>.Instance.Set_dianzhang())
        {
            not_dz_text.SetActive(false);
            had_dz_text.SetActive(true);
            menu.DataUpdata();
        }

        menu.Update_dianzhang_state();
        anim.SetTrigger("isclick");
        
    }
}
