/*
 * Handles the back action for the menu screens and tracks which screen is current. Update checks
 * Escape each frame and calls BackFun, which closes or swaps screens through MenuUIController
 * according to curstate. HomeFun and StoreGoFun repeat BackFun to walk back toward the main menu.
 * Screen code reports changes through ChangeMenuUIstate, which pushes the previous state onto
 * prestate, and BackMenuUIstate pops it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuBackController : MonoBehaviour {
    /// <summary>
    /// Set by the first Awake and cleared in OnDestroy; later copies leave it unchanged and are not
    /// removed.
    /// </summary>
    public static MenuBackController instance;
    public MenuUIState curstate;
    /// <summary>
    /// History of earlier states, newest last; leaving a confirm dialog never pushes, and the same
    /// state is not pushed twice in a row.
    /// </summary>
    public List<MenuUIState> prestate;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

	// Update is called once per frame
	void Update () 
    {
        
        // On Android the system back button arrives as Escape in Unity.
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            BackFun();
        }
	}

    /// <summary>
    /// Does nothing while GlobalInf.menuuifirst is true. Closing a top-level screen also calls
    /// show_planetime and returns to the main menu, and on the main menu back opens the exit
    /// dialog. States such as loading and getreward have no back action.
    /// </summary>
    public void BackFun()
    {
        if(GlobalInf.menuuifirst==true)
        {
            return;
        }
        switch(curstate)
        {
            case MenuUIState.loading:
                break;
            case MenuUIState.mainui:
                MenuUIController.instance.enable_exitui();
                break;
            case MenuUIState.garageui:
                MenuUIController.instance.disable_garage(true);
                MenuUIController.instance.show_planetime();
                MenuUIController.instance.enable_mainui();
                break;
            case MenuUIState.chargeui:
                MenuUIController.instance.disable_chargeui();
                break;
            case MenuUIState.challengeui:
                MenuUIController.instance.disable_challengeui();
                MenuUIController.instance.show_planetime();
                MenuUIController.instance.enable_mainui();
                break;
            case MenuUIState.battleui:
                MenuUIController.instance.disable_battleui();
                MenuUIController.instance.show_planetime();
                MenuUIController.instance.enable_mainui();
                break;
            case MenuUIState.levelui:
                MenuUIController.instance.disable_levelui();
                MenuUIController.instance.battleui.enable();
                break;
            case MenuUIState.startui:
                MenuUIController.instance.disable_startui();
                break;
            case MenuUIState.rewardui:
                MenuUIController.instance.disable_rewardui();
                MenuUIController.instance.show_planetime();
                MenuUIController.instance.enable_mainui();
                break;
            // Leaving the upgrade screen reopens the garage with argument 0, not the plane last
            // shown there.
            case MenuUIState.upgradeui:
                MenuUIController.instance.disable_upgradeui();
                MenuUIController.instance.enable_garage(0);
                break;
            case MenuUIState.confirm_buyplane:
                MenuUIController.instance.garageui.confirmClose();
                break;
            case MenuUIState.confirm_unlocklevel:
                MenuUIController.instance.battleui.confirmClose();
                break;
            case MenuUIState.showplaneui:
                MenuUIController.instance.garageui.backshowarea(null);
                break;
            case MenuUIState.showpieceui:
                MenuUIController.instance.disable_pieceui();
                break;
            case MenuUIState.showjunxian:
                MenuUIController.instance.disable_junxianui();
                break;
            case MenuUIState.getpiece:
                MenuUIController.instance.disable_getpieceui();
                break;
            case MenuUIState.challinfo:
                MenuUIController.instance.disable_challinfoui();
                break;
            case MenuUIState.exitui:
                // If the small full-screen view is showing, back only hides it and the exit dialog
                // stays.
                if(Platform.IsFullScreenSmallShowing() == true)
                {
                    Platform.HideFullScreenSmall();
                    return;
                }
                MenuUIController.instance.disable_exitui();
                break;
            case MenuUIState.bonusui:
                MenuUIController.instance.disable_dailybonusui();
                break;
            case MenuUIState.optionui:
                MenuUIController.instance.disable_optionui();
                break;
            case MenuUIState.creditsui:
                MenuUIController.instance.disable_creditsui();
                break;
            case MenuUIState.sale1:
                    MenuUIController.instance.disable_saleui1();
                break;
            case MenuUIState.sale2:
                    MenuUIController.instance.disable_saleui2();
                break;
            case MenuUIState.getreward:
                break;
            case MenuUIState.boxinfo:
                MenuUIController.instance.disable_boxinfoui();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Plays a click only when there is a screen to go back from.
    /// </summary>
    public void HomeFun()
    {
        if(curstate!=MenuUIState.mainui)
        {
            AudioController.instance.play(AudioType.UI_BTN);
        }
        // Keeps pressing back until the main menu is reached. It stops where a back step changes
        // nothing: loading and getreward, for example, or while the first-run guide shows.
        while(curstate!=MenuUIState.mainui)
        {
            MenuUIState laststate = curstate;
            BackFun();
            if(curstate==laststate)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Returns at once if the garage is already current, with no sound.
    /// </summary>
    public void StoreGoFun()
    {
        if(curstate != MenuUIState.garageui)
        {
            //播放音效
            AudioController.instance.play(AudioType.UI_BTN);
        }
        else
        {
            return;
        }
        // Goes back step by step, but stops early if the garage comes up along the way, or where a
        // back step changes nothing. Otherwise it opens the store from the main menu, with no click
        // sound repeated.
        while(curstate!=MenuUIState.mainui)
        {
            MenuUIState laststate = curstate;
            BackFun();
            if(curstate==MenuUIState.garageui)
            {
                return;
            }
            if(curstate==laststate)
            {
                break;
            }
        }
        // The null button makes OnClickstoreBtn skip its own sound, since one was already played
        // above.
        if(curstate==MenuUIState.mainui)
        {
            MenuUIController.instance.mainui.OnClickstoreBtn(null);
        }
    }

   /// <summary>
   /// Records a screen change, clearing effects first. Leaving a confirm dialog replaces the state
   /// without touching the history, so back from the screen behind it still works. For example,
   /// with prestate [mainui] and curstate garageui, changing to upgradeui gives prestate [mainui,
   /// garageui]. Changing to the current state does nothing.
   /// </summary>
   public void ChangeMenuUIstate(MenuUIState newstate)
   {
       MenuUIController.instance.effectui.clear();
       if(curstate == MenuUIState.confirm_buyplane)
       {
           curstate =newstate;
           return;
       }
       if(curstate == MenuUIState.confirm_unlocklevel)
       {
           curstate = newstate;
           return;
       }
       if(curstate == newstate)
       {
           return;
       }
       if(prestate.Count>0)
       {
           if(prestate[prestate.Count-1] != curstate)
           {
               prestate.Add(curstate);
           }
       }
       else
       {
           prestate.Add(curstate);
       }
       curstate = newstate;
   }

   /// <summary>
   /// Pops the newest history entry into curstate; with an empty history nothing changes and
   /// effects are not cleared.
   /// </summary>
   public void BackMenuUIstate()
   {
       if(prestate.Count>0)
       {
           curstate = prestate[prestate.Count-1];
           prestate.RemoveAt(prestate.Count-1);
           MenuUIController.instance.effectui.clear();
           
       }
   }

   void OnDestroy()
   {
       // Clears the static reference only if it still points here, so destroying a duplicate keeps
       // the live one.
       if(instance == this)
        {
            instance = null;
        }
   }
}
