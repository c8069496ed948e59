/*
 * Opening activates the panel and asks the information interface to show the card named in
 * cardName. Hiding skips panels that are already inactive; otherwise it deactivates the panel and
 * plays a UI sound.
 */
using UnityEngine;
using UnityEngine.UI;
public class Card_Info_panel : Panel_Base
{

    public CardInformationInterface cardInformation;
    public string cardName;
        public AudioClip ui_audio; 
    public override void Open_panel()
    {
        gameObject.SetActive(true);
        cardInformation.OpenInformationPanel(cardName);



    }

    public override void Hide_panel()
    {
         if(gameObject.activeSelf == false)
        	return;

        gameObject.SetActive(false);
        SigleManger_Mono<Audio_Manager>.Instance.play_vxf(ui_audio);

    }
}
