/*
 * A defence slot that refers to its owning Team_Build. Of its methods, only OnDeath changes state,
 * by clearing Is_Active.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class Defand_Build : MonoBehaviour
{
    public Team_Build Owner;

    public bool Is_Active;
    public Characher_Defand_Build build_characer;


    public void inite_Defand_build(Team_Build _Owner, Build_item_data build_data)
    {
      
    }



    void Start()
    {
      
    }

    void Update()
    {
       
    }
   
    

    public void OnDeath()
    {
        Is_Active = false;
    }
}
