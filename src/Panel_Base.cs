/*
 * Shared open and hide behaviour for in-game panels: opening pauses audio and sets Time.timeScale
 * to 0, and hiding resumes audio and sets it back to 1.
 */
using UnityEngine;

public class Panel_Base : MonoBehaviour
{
    public Panel_name panelName;

    public virtual void Open_panel()
    {
        // Opening is ignored before the game has started and while the panel is already active, so
        // audio is not paused twice.
        if(!SigleManger_Mono<Mana_manager>.Instance.start_game)
        {
            return;
        }


        if (gameObject.activeSelf)
        {
            return;
        }

        SigleManger_Mono<Audio_Manager>.Instance.Puase_audio();

        gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    public virtual void Hide_panel()
    {
        if(!gameObject.activeSelf)
        {
            return;
        }  
        gameObject.SetActive(false);

        SigleManger_Mono<Audio_Manager>.Instance.player_Audio();

        Time.timeScale = 1;
    }



}
