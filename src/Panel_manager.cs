/*
 * Manages the scene's panels. open_panel shows the panel whose panelName matches and hides all the
 * others. Open_End_panel shows the separate end panel. Open_Card_info_panel creates card info
 * panels on demand and adds them to panel_list so they can be reused.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_manager : SigleManger_Mono<Panel_manager>
{
    public List<Panel_Base> panel_list;

    public Panel_GameOver end_panel;

    public bool show_hide_txt;
    
    /// <summary>
    /// 打开面板，并关闭其他面板
    /// </summary>
    /// <param name="name"></param>
    public void open_panel(Panel_name name) {
        // If no panel matches, every panel in the list ends up hidden.
        foreach (Panel_Base panel in panel_list) {
            if (panel.panelName==name) {
                panel.Open_panel();
            }
            else
            {
                panel.Hide_panel();
            }
        }
    }
    public void Open_End_panel(bool iswin) {
        // isWin is set before Open_panel so the panel opens showing the right result.
        end_panel.isWin = iswin;
        end_panel.Open_panel();
        foreach (Panel_Base panel in panel_list)
        {
            panel.Hide_panel();
        }
    }
    public void Open_Card_info_panel(Card_Type panel_name,string card_name) {
        // Card_Type and Panel_name are different enums, so they are matched by comparing their
        // names as strings.
        Panel_Base info_panel= panel_list.Find(i => i.panelName.ToString() == panel_name.ToString());
        
        if (info_panel == null)
        {
            var new_panel = Instantiate(Resources.Load<Card_Info_panel>("UI/Card/Card_info_panel/InformationInterface_" + panel_name.ToString()), this.transform);
            new_panel.cardName = card_name;
            new_panel.Open_panel();
            // Once added to panel_list, the panel is reused by later calls, and open_panel hides
            // it like any other.
            panel_list.Add(new_panel);
        }
        else {
            (info_panel as Card_Info_panel).cardName = card_name;
            (info_panel as Card_Info_panel).Open_panel();
        }
        
    }
}
