/*
 * Holds per-level settings for a scene and hands them out: the EVA number, a renumbering of it
 * through a fixed table, and components found by type name on the same GameObject. Each component
 * lookup runs on first request and is cached in a private object field, so callers get an untyped
 * object they must cast.
 */
using System;
using UnityEngine;

/// <summary>
/// This script holds unique level-dependent information. Attach to an 
/// empty GameObject in level with optional label "Manager".
///
/// Script dependencies: 1. Mission EVA Number.
/// </summary>


[System.Serializable]
public class LevelInfo : MonoBehaviour 
{

    public int EVANum = 1;
    public string AudioPlayerName = "AudioPlayer";  //Name of AudioPlayer component
    public string InteractionScriptName = "Interaction"; //Name of Interaction component
    public string InventoryScriptName = "Inventory1"; //Name of Inventory component
    public string StateScriptName = "State1";    //Name of State component
    private object stateObj;
    private object audioObj;
    private object interactionObj;
    private object inventoryObj;

    public int GetEVANumber()
    {
        return(EVANum);
    }

    /// <summary>
    /// Returns a boxed int from a fixed one-to-one table over 1–7, or null for any other EVANum;
    /// for example 1 gives 6 and 6 gives 7. The table is the inverse of GetLevelNameFromIndex in
    /// the mission menu, shifted by one: menu entry 6 (index 5) loads Station_1.
    /// </summary>
    public object GetNewEVANumber()
    {
        object neweva = null;
        switch (EVANum)
        {
            case 1:
                neweva = 6;
                break;
            case 2:
                neweva = 3;
                break;
             case 3:
                neweva = 2;
                break;
            case 4:
                neweva = 4;
                break;
            case 5:
                neweva = 5;
                break;
            case 6:
                neweva = 7;
                break;
           case 7:
                neweva = 1;
                break;
            default:
                neweva = null;
                break;
        }
        return(neweva);
    }

    public object GetAudioPlayer()
    {
        // A failed lookup leaves the cache null, so the search is repeated on each call until the
        // component exists.
        if (audioObj == null)
            audioObj = GetComponent(AudioPlayerName);
        return(audioObj);
    }

    public object GetInteraction()
    {
         if (interactionObj == null)
            interactionObj = GetComponent(InteractionScriptName);
         return(interactionObj);
    }
    public object GetInventory()
    {
         if (inventoryObj == null)
            inventoryObj = GetComponent(InventoryScriptName);
         return(inventoryObj);
    }

    public object GetStateObject()
    {
         if (stateObj == null)
            stateObj = GetComponent(StateScriptName);
         return(stateObj);
    }
}
